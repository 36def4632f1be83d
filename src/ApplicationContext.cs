using System.Collections.Generic;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// One node of the tree of contexts that ContextHelper keeps: an information text, the
    /// complements added to it and the child contexts opened inside it.
    /// </summary>
    public class ApplicationContext
    {
        private readonly ApplicationContext _parent;
        private readonly string _information;
        private readonly List<ApplicationContext> _children = new List<ApplicationContext>();
        private readonly List<ApplicationContext> _complements = new List<ApplicationContext>();

        /// <summary>
        /// Creates a context; the parent is null for a root.
        /// </summary>
        public ApplicationContext(ApplicationContext parent, string information)
        {
            _parent = parent;
            _information = information;
        }

        /// <summary>
        /// Adds a context opened inside this one.
        /// </summary>
        public void AddChild(ApplicationContext child)
        {
            _children.Add(child);
        }

        /// <summary>
        /// Adds an information to this context.
        /// </summary>
        public void AddComplement(ApplicationContext complement)
        {
            _complements.Add(complement);
        }

        /// <summary>
        /// Takes this context out of its parent's children, so the tree keeps the open contexts.
        /// </summary>
        public void Close()
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
        }

        /// <summary>
        /// The tree from this context: one line a context, its information followed by its
        /// complements, each child below its parent and indented by depth.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            Append(builder, 0);
            return builder.ToString();
        }

        private void Append(StringBuilder builder, int depth)
        {
            builder.Append(' ', depth * 2).Append(_information);
            foreach (ApplicationContext complement in _complements)
            {
                builder.Append(" | ").Append(complement._information);
            }
            builder.AppendLine();
            foreach (ApplicationContext child in _children)
            {
                child.Append(builder, depth + 1);
            }
        }
    }
}
