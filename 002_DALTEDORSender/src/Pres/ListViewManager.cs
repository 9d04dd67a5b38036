/*
 * Builds and fills WinForms ListViews that show files by processing state. The SetUp methods clear
 * a view completely and define its columns. Each Update method clears only the rows and refills
 * them from StatusManager file catalogues, or from the feedback repository. Rows from extended
 * catalogues carry their ExtendedFileInfo in Tag, which ListOfSelectedExtendedFiles reads back
 * from the checked rows. Because the rows' subitems follow SetUpDefault's column order, that
 * layout must be set before the file tab updates, and SetUpFeedback before UpdateFeedback.
 */
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Domain.StatusHandling;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DALTEDOR.Sender.Pres
{
    public class ListViewManager
    {
        /// <summary>
        /// Picks the catalogue UpdateHistorik shows: true for FilesSendCompleted, false for
        /// FilesReceiveCompleted.
        /// </summary>
        public bool VisaSkickadeIHistorikfliken = true;

        #region public void SetUp
        private ColumnHeader NewKolumnHeader(string text, int width, HorizontalAlignment horisontalAlign)
        {
            return new ColumnHeader { Text = text, Width = width, TextAlign = horisontalAlign };
        }

        /// <summary>
        /// Clear removes columns as well as items, so the layout is rebuilt from scratch. The five
        /// columns match the item text plus the four subitems each file filler adds.
        /// </summary>
        public void SetUpDefault(ListView listView, bool checkbox = true)
        {
            listView.BeginUpdate();

            listView.Clear();
            listView.View = View.Details;
            listView.AllowColumnReorder = true;
            listView.CheckBoxes = checkbox;
            listView.MultiSelect = false;

            var h1 = NewKolumnHeader("Filnamn", 350, HorizontalAlignment.Left);
            var h2 = NewKolumnHeader("Typ", 35, HorizontalAlignment.Left);
            var h5 = NewKolumnHeader("Storlek", 75, HorizontalAlignment.Right);   // Högerställ flyttalskolumnen
            var h7 = NewKolumnHeader("Datum", 125, HorizontalAlignment.Left);
            var h8 = NewKolumnHeader("Status", 150, HorizontalAlignment.Left);

            listView.Columns.Add(h1);
            listView.Columns.Add(h2);
            listView.Columns.Add(h5);
            listView.Columns.Add(h7);
            listView.Columns.Add(h8);
            listView.EndUpdate();
        }

        /// <summary>
        /// Four columns matching the item text plus the three subitems UpdateFeedback adds. Unlike
        /// the default layout, several rows can be selected at once.
        /// </summary>
        public void SetUpFeedback(ListView listView)
        {
            listView.BeginUpdate();

            listView.Clear();

            listView.View = View.Details;
            listView.AllowColumnReorder = true;
            listView.CheckBoxes = true;
            listView.MultiSelect = true;

            var ch1 = NewKolumnHeader("Filnamn", 350, HorizontalAlignment.Left);
            var ch2 = NewKolumnHeader("Kod", 125, HorizontalAlignment.Left);
            var ch3 = NewKolumnHeader("Datum", 125, HorizontalAlignment.Left);
            var ch5 = NewKolumnHeader("Status", 150, HorizontalAlignment.Left);

            //Lägg till kolumnerna i listview
            listView.Columns.Add(ch1);
            listView.Columns.Add(ch2);
            listView.Columns.Add(ch3);
            listView.Columns.Add(ch5);

            listView.EndUpdate();
        }

        public void UpdateSkicka(ListView listView)
        {
            listView.BeginUpdate();

            // Items.Clear keeps the existing columns. Ready files are listed before cancelled
            // ones.
            listView.Items.Clear();
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendReady);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendCancelled);
            listView.EndUpdate();
        }

        public void UpdateAtgarda(ListView listView)
        {
            listView.BeginUpdate();

            listView.Items.Clear();
            AddExtendedItemsToListView(listView, ref StatusManager.FilesInvalid);

            listView.EndUpdate();
        }
        
        public void UpdatePagaende(ListView listView)
        {
            listView.BeginUpdate();

            // Keeps the checked row object so its check state survives the refill. If several rows
            // are checked, only the last one in list order is kept.
            ListViewItem checkedItem = null;
            if (listView.CheckedItems.Count > 0)
            {
                foreach (ListViewItem item in listView.Items)
                {
                    if (item.Checked)
                        checkedItem = item;
                }
            }
            // Rows are appended in this catalogue order. FilesReceiveQueued is a simple catalogue,
            // so it is not reloaded here and is capped at 100 rows.
            listView.Items.Clear();
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendUnprocessed);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendProcessing);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendCompressable);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendCompressed);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendQueued);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendCurrently);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendUnvalidatedObjectDefinitions);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendValidatingObjectDefinitions);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendUnvalidatedSlutvalidering);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesSendValidatingSlutvalidating);
            AddSimpleItemsToListView(listView, ref StatusManager.FilesReceiveQueued);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesReceiveCurrently);
            AddExtendedItemsToListView(listView, ref StatusManager.FilesReceiveDecompressable);
            // The refilled row whose text matches is replaced by the remembered, still-checked
            // item, which moves that row to the end of the list.
            if (checkedItem != null)
            {
                foreach (ListViewItem item in listView.Items)
                {
                    if (item.Text == checkedItem.Text)
                    {
                        listView.Items.Remove(item);
                        listView.Items.Add(checkedItem);
                    }
                }
            }
            listView.EndUpdate();
        }

        public void UpdateFelmeddelanden(ListView listView)
        {
            listView.BeginUpdate();

            listView.Items.Clear();
            AddExtendedItemsToListViewFelmeddelanden(listView, ref StatusManager.FilesFelmeddelanden);
            listView.EndUpdate();
        }

        public void UpdateFeedback(ListView listView)
        {
            listView.BeginUpdate();

            listView.Items.Clear();

            // Feedback rows come from the repository rather than StatusManager. Each row's Tag is
            // the record Id as a string, not a file info object.
            var kvittenser = Globals.fileFeedbackRepository.Load();

            foreach (var kvitto in kvittenser)
            {
                var item = new ListViewItem();
                item.Font = ListViewManagerConstants.BiggerFont;
                item.Tag = kvitto.Id.ToString();
                item.Text = Utilities.ResolveOriginalFilename(kvitto.FileName);
                string readState;
                // The status column shows Oläst until the record's Opened flag is set, then Läst.
                if (!kvitto.Opened) readState = "Oläst"; else readState = "Läst";
                // Subitems follow SetUpFeedback's order: code, save time formatted as yyyy-MM-dd
                // HH:mm, and read state.
                string[] arr = { kvitto.Code.ToString(), kvitto.Saved.ToString("yyyy-MM-dd HH:mm"), readState };
                item.SubItems.AddRange(arr);
                listView.Items.Add(item);
            }
            listView.EndUpdate();
        }

        public void UpdateHistorik(ListView listView)
        {
            listView.BeginUpdate();
            listView.Items.Clear();

            // Load filecatalogs with completed files
            StatusManager.FilesSendCompleted.Load();
            StatusManager.FilesReceiveCompleted.Load();
            // Both completed catalogues are loaded and sorted descending by Date, and the sorted
            // list is written back into each catalogue. Sorting comes first because
            // AddSimpleItemsToListView shows only the first 100 entries.
            StatusManager.FilesSendCompleted.listOfSimpleFileInfo.listOfSimpleFileInfo = StatusManager.FilesSendCompleted.listOfSimpleFileInfo.listOfSimpleFileInfo.OrderByDescending(o => o.Date).ToList();
            StatusManager.FilesReceiveCompleted.listOfSimpleFileInfo.listOfSimpleFileInfo = StatusManager.FilesReceiveCompleted.listOfSimpleFileInfo.listOfSimpleFileInfo.OrderByDescending(o => o.Date).ToList();

            if (VisaSkickadeIHistorikfliken)
                AddSimpleItemsToListView(listView, ref StatusManager.FilesSendCompleted);
            else
                AddSimpleItemsToListView(listView, ref StatusManager.FilesReceiveCompleted);

            listView.EndUpdate();
        }

        private void AddExtendedItemsToListView(ListView listview, ref ExtendedFileInfoManager filkat)
        {
            // Load runs on the catalogue before Files is read, on every fill.
            filkat.Load();
            for (int i = 0; i < filkat.Files.Count; i++)
            {
                var item = new ListViewItem();
                var fileItem = filkat.Files[i];
                // The Tag holds the ExtendedFileInfo itself, which ListOfSelectedExtendedFiles
                // casts back.
                item.Tag = fileItem;
                item.Text = fileItem.Name;
                // Four subitems for SetUpDefault's type, size, date and status columns; the status
                // text comes from StatusManager.Text.
                var arr = new string[] {
                                            Utilities.FileExtensionWithoutGz(fileItem.Name),
                                            fileItem.SizeInKB,
                                            fileItem.LastWriteTime,
                                            StatusManager.Text(fileItem.Status)
                                        };
                item.SubItems.AddRange(arr);
                listview.Items.Add(item);
            }
        }

        private void AddExtendedItemsToListViewFelmeddelanden(ListView listview, ref ExtendedFileInfoManager filkat)
        {
            filkat.Load();
            for (int i = 0; i < filkat.Files.Count; i++)
            {
                var item = new ListViewItem();
                item.Font = ListViewManagerConstants.BiggerFont;
                var fileItem = filkat.Files[i];
                item.Tag = fileItem;
                string filename = Utilities.ResolveOriginalFilename(fileItem.Name);
                // Names ending in ErrorExtension are cut back to the inner file name. For example,
                // data-7.xml followed by ErrorExtension becomes data-7.xml, then data plus .xml
                // gives data.xml, which is then resolved.
                if (Path.GetExtension(fileItem.Name) == SetFileFailedExtensions.ErrorExtension)
                {
                    filename = fileItem.Name.Substring(0, fileItem.Name.LastIndexOf(SetFileFailedExtensions.ErrorExtension));
                    string innerExt = Path.GetExtension(filename);
                    filename = filename.Substring(0, filename.LastIndexOf('-')) + innerExt;
                    filename = Utilities.ResolveOriginalFilename(filename);
                }
                item.Text = filename;

                string readState;
                // Read state comes from IsErrorFileUnopened on the stored name, not from a record
                // flag. The type column uses the cleaned name.
                if (Utilities.IsErrorFileUnopened(fileItem.Name)) readState = "Oläst";
                else readState = "Läst";

                var arr = new string[] {
                                            Utilities.FileExtensionWithoutGz(filename),
                                            fileItem.SizeInKB,
                                            fileItem.LastWriteTime,
                                            readState
                                        };
                item.SubItems.AddRange(arr);
                listview.Items.Add(item);
            }
        }

        // Can not deserialize all files in the list - use the simple one instead
        private void AddSimpleItemsToListView(ListView listview, ref SimpleFileInfoManager filkat)
        {
            // Only the first 100 entries are listed. For the history tab, which is sorted first,
            // those are the entries with the highest Date.
            var count = filkat.Count;
            if (count > 100)
                count = 100;
            // Hiding the view avoids repainting while rows are added. It is made visible again at
            // the end, whatever its Visible state was before.
            listview.Visible = false;

            for (int i = 0; i < count; i++)
            {
                var item = new ListViewItem();
                var fileItem = filkat.ItemAt(i);
                item.Tag = fileItem;
                item.Text = fileItem.Filename;
                var arr = new string[] {
                                            Utilities.FileExtensionWithoutGz(fileItem.Filename),
                                            fileItem.SizeInKB,
                                            fileItem.Date,
                                            StatusManager.Text(fileItem.Status)
                                        };
                item.SubItems.AddRange(arr);
                listview.Items.Add(item);
            }
            listview.Visible = true;
        }
        #endregion
        public List<ExtendedFileInfo> ListOfSelectedExtendedFiles(ListView listView)
        {
            ListView.CheckedListViewItemCollection checkedItems = listView.CheckedItems;
            var list = new List<ExtendedFileInfo>();
            // Returns an empty list when nothing is checked; otherwise items follow the
            // CheckedItems order.
            if (checkedItems == null || checkedItems.Count == 0)
                return list;
            foreach (var item in checkedItems)
            {
                // Each checked row's Tag must be an ExtendedFileInfo, as set by the extended
                // fillers. Simple and feedback rows carry other tag types.
                var checkedFile = (ExtendedFileInfo)((ListViewItem)item).Tag;
                list.Add(checkedFile);
            }
            return list;
        }
    }
}
