/*
 * One undoable step, built from an undo delegate and a redo delegate. Apply runs redo and Revert
 * runs undo, and each passes this instance so the delegate can read saved values back through
 * GetFromContext. AddToContext stores each value as a BinaryFormatter byte snapshot taken at call
 * time, which isolates the saved state from later changes to the live objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.CustomerSoftware.IdqsFoundations.Change;
using CommonServiceLocator;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    public class ReversibleChange : IReversibleChange, IDisposable
    {
        #region Fields (2) 
        
        /// <summary>
        /// Maps each key to the serialized bytes of its value. Null values are never stored.
        /// </summary>
        private readonly Dictionary<string, byte[]> _context;

        #endregion Fields 

        #region Constructors (1) 
        private static ILogger _logger = LoggerManager.Get<ReversibleChange>();
        private Action<ReversibleChange> _undo;
        public ReversibleChange(Action<ReversibleChange> undo, Action<ReversibleChange> redo)
        {
            _context = new Dictionary<string, byte[]>();
            _undo = undo;
            _redo = redo;
        }
        #endregion Constructors 

        #region Properties (2) 
        private Action<ReversibleChange> _redo;
        #endregion Properties 

        #region Methods (9) 

        // Public Methods (8) 

        public void Apply()
        {
            _redo(this);
        }

        public void Revert()
        {
            _undo(this);
        }

        /// <summary>
        /// Copy parameters that are needed to use undo or/and redo in a private list.
        /// You can use GetFromContext to use copies.
        /// </summary>
        public void AddToContext(IDictionary<string, object> context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // When the transaction manager is disabled, nothing is stored, so every later
            // GetFromContext call returns null.
            if (ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable == false)
            {
                return;
            }

            long totalSize = 0;
            foreach (var item in context)
            {
                // Null values are skipped, so reading their keys later also returns null. A value
                // whose type is not serializable makes Serialize throw.
                if (item.Value != null)
                {
                    using (var memStream = new MemoryStream())
                    {
                        var binaryFormatter = new BinaryFormatter();
                        binaryFormatter.Serialize(memStream, item.Value);
                        // Dictionary.Add throws ArgumentException for a key that was already
                        // stored, including one stored by an earlier call.
                        _context.Add(item.Key, memStream.ToArray());
                        totalSize += memStream.Length;
                    }
                }
            }
            _logger.LogDebug("Context size:" + totalSize);
        }


        /// <summary>
        /// A missing key gives null. Casting that null to a value type T throws
        /// NullReferenceException on unboxing.
        /// </summary>
        public T GetFromContext<T>(string key)
        {
            return (T)GetFromContext(key);
        }

        /// <summary>
        /// Each call deserializes a new object from the stored bytes, so changing the returned
        /// object leaves the snapshot intact for the next undo or redo.
        /// </summary>
        public object GetFromContext(string key)
        {
            if (!_context.ContainsKey(key))
            {
                return null;
            }

            object _object = null;
            var buffer = _context[key];
            using (MemoryStream copyFormStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                copyFormStream.Write(buffer, 0, buffer.Length);
                copyFormStream.Seek(0, SeekOrigin.Begin);
                _object = binaryFormatter.Deserialize(copyFormStream);
            }
            return _object;
        }


        public void Dispose()
        {
            Dispose(true);
        }


        // Internal Methods (1) 

        protected void Dispose(bool disposing)
        {
            // Drops the byte snapshots and both delegates.
            _context.Clear();
            _undo = null;
            _redo = null;
        }

        #endregion Methods 
    }
}
