/*
 * Exercises the common core's extension methods: listing an assembly's loaded types, locating set
 * and clear bits in a BitArray, ASCII and alphanumeric checks on characters and strings, pivoting
 * a sequence into a DataTable, and clearing the undo stack. Each test builds its own input. Only
 * the last test depends on Host, through the UndoManager and TransactionManager it creates and
 * registers with the service locator.
 */
using System.Collections;
using System.Data;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Tests
{
    public class ExtensionsTests
    {
        [Fact]
        public void LoadedTypesOfAnAssemblyAreListed()
        {
            Assert.Contains(typeof(GsmEncoding), typeof(GsmEncoding).Assembly.GetLoadedTypes());
        }

        [Fact]
        public void BitPositionsFirstAndLast()
        {
            // Bits 1 and 3 are set and 0, 2 and 4 are clear, so the first set bit is 1 and the
            // last is 3.
            var bits = new BitArray(new[] { false, true, false, true, false });

            Assert.Equal(new[] { 1, 3 }, bits.GetTrueBitsPosition());
            Assert.Equal(new[] { 0, 2, 4 }, bits.GetFalseBitsPosition());
            Assert.Equal(1, bits.GetFirstBitWithValue(true));
            Assert.Equal(3, bits.GetLastBitWithValue(true));
            // A fresh BitArray(4) holds only false bits, so both searches for true find nothing
            // and return -1.
            Assert.Equal(-1, new BitArray(4).GetFirstBitWithValue(true));
            Assert.Equal(-1, new BitArray(4).GetLastBitWithValue(true));
        }

        [Fact]
        public void AsciiAndAlphaNumericChecks()
        {
            Assert.True('z'.IsAscii());
            // 'é' is expected to fall outside plain ASCII but inside the extended range, while '€'
            // falls outside both.
            Assert.False('é'.IsAscii());
            Assert.True('é'.IsAsciiOrExtended());
            Assert.False('€'.IsAsciiOrExtended());
            Assert.True("abc".IsAscii());
            Assert.False("café".IsAscii());
            Assert.True("café".IsAsciiOrExtended());
            Assert.False("5€".IsAsciiOrExtended());
            Assert.True("Abc123".IsAlphaNumericOnly());
            // The single space is enough to make the string fail the alphanumeric check.
            Assert.False("Abc 123".IsAlphaNumericOnly());
        }

        private class Sale
        {
            public string Shop { get; set; }
            public string Month { get; set; }
            public int Amount { get; set; }
        }

        [Fact]
        public void PivotTableHasARowColumnAndOneAggregateColumnPerValue()
        {
            var sales = new[]
            {
                new Sale { Shop = "North", Month = "Jan", Amount = 1 },
                new Sale { Shop = "North", Month = "Jan", Amount = 2 },
                new Sale { Shop = "South", Month = "Feb", Amount = 5 },
            };

            // Month chooses the column, Shop chooses the row, and the aggregate sums Amount over
            // the sales that land in the same cell.
            DataTable table = sales.ToPivotTable(s => s.Month, s => s.Shop, items => items.Sum(s => s.Amount));

            // The row header column comes first, followed by one column for each month in the
            // order it first appears.
            Assert.Equal(new[] { "Shop", "Jan", "Feb" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // North/Jan sums 1 + 2 = 3. Cells hold strings, and a shop/month pair with no sales
            // reads "0".
            Assert.Equal(new object[] { "North", "3", "0" }, table.Rows[0].ItemArray);
            Assert.Equal(new object[] { "South", "0", "5" }, table.Rows[1].ItemArray);
        }

        [Fact]
        public void ClearStackClearsOnlyWhenAllowedAndSetsMaxDepth()
        {
            var host = new Host();
            int undone = 0;
            using (var transaction = host.TransactionManager.CreateTransaction("change"))
            {
                transaction.AddChange(c => undone++, c => { });
            }

            // With clearing forbidden, ClearStack keeps the recorded change, so the Undo below
            // still runs it and undone becomes 1.
            host.TransactionManager.CanClearUndoStack = false;
            host.UndoManager.ClearStack();
            host.UndoManager.Undo();
            Assert.Equal(1, undone);

            // Redo restores the change so that the permitted ClearStack below has something to
            // remove.
            host.UndoManager.Redo();
            host.UndoManager.MaxDepth = 3;
            host.TransactionManager.CanClearUndoStack = true;
            host.UndoManager.ClearStack();
            // The stack is now empty, so Undo runs nothing and undone stays at 1.
            host.UndoManager.Undo();
            Assert.Equal(1, undone);
            // ClearStack is expected to reset MaxDepth to 10, overriding the 3 assigned before it.
            Assert.Equal(10, host.UndoManager.MaxDepth);
        }
    }
}
