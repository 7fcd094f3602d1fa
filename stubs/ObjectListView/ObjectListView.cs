// Stand-in for ObjectListView (BrightIdeasSoftware; NuGet here doesn't serve it): a ListView
// whose rows are built from model objects, each column showing the property named by its
// AspectName, read by reflection. Only the members that the forms' designers and code use.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public Rectangle? CellPadding { get; set; }
        public bool FillsFreeSpace { get; set; }

        public string GetStringValue(object model)
        {
            object value = string.IsNullOrEmpty(AspectName) ? null : model.GetType().GetProperty(AspectName)?.GetValue(model, null);
            return value == null ? "" : value.ToString();
        }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None,
            InlineMenu,
            Submenu,
            ModelDialog
        }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public bool HeaderWordWrap { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public int RowHeight { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }
        public bool UseExplorerTheme { get; set; }
        public bool UseFiltering { get; set; }

        /// <summary>Kept for the designers: the rows are always built from their model objects.</summary>
        public new bool VirtualMode { get; set; }

        public ListViewItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0] : null; }
        }

        public void AddObject(object model)
        {
            ListViewItem item = new ListViewItem { Tag = model };
            foreach (ColumnHeader column in Columns)
            {
                if (column.Index > 0)
                {
                    item.SubItems.Add("");
                }
            }
            Items.Add(item);
            RefreshObject(model);
        }

        public void AddObjects(ICollection models)
        {
            foreach (object model in models)
            {
                AddObject(model);
            }
        }

        /// <summary>Shows the model's current values in its row.</summary>
        public void RefreshObject(object model)
        {
            foreach (ListViewItem item in Items)
            {
                if (item.Tag == model)
                {
                    foreach (ColumnHeader column in Columns)
                    {
                        OLVColumn olvColumn = column as OLVColumn;
                        item.SubItems[column.Index].Text = olvColumn == null ? "" : olvColumn.GetStringValue(model);
                    }
                }
            }
        }

        public int GetItemCount()
        {
            return Items.Count;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
