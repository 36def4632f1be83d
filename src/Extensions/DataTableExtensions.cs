/*
 * Builds a pivot DataTable whose first column is named after the member the row selector reads,
 * followed by one column per distinct column key; each row holds its row key, then dataSelector's
 * result for each column key.
 */
#pragma warning disable 1591
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;

    public static class DataTableExtensions
    {
        public static DataTable ToPivotTable<T, TColumn, TRow, TData>(
        this IEnumerable<T> source,
        Func<T, TColumn> columnSelector,
        Expression<Func<T, TRow>> rowSelector,
        Func<IEnumerable<T>, TData> dataSelector)
        {
            DataTable table = new DataTable();
            // The row selector must be a plain member access such as x => x.Name, or this cast
            // throws.
            var rowName = ((MemberExpression)rowSelector.Body).Member.Name;
            table.Columns.Add(new DataColumn(rowName));
            var columns = source.Select(columnSelector).Distinct();

            foreach (var column in columns)
                table.Columns.Add(new DataColumn(column.ToString()));

            // GroupJoin keeps every column key even where a row has no matching items, handing
            // dataSelector an empty sequence, so the values stay aligned with the columns.
            var rows = source.GroupBy(rowSelector.Compile())
                      .Select(rowGroup => new
                      {
                          Key = rowGroup.Key,
                          Values = columns.GroupJoin(
                              rowGroup,
                              c => c,
                              r => columnSelector(r),
                              (c, columnGroup) => dataSelector(columnGroup))
                      });

            foreach (var row in rows)
            {
                var dataRow = table.NewRow();
                var items = row.Values.Cast<object>().ToList();
                items.Insert(0, row.Key);
                dataRow.ItemArray = items.ToArray();
                table.Rows.Add(dataRow);
            }

            return table;
        }
    }
}
#pragma warning restore 1591
