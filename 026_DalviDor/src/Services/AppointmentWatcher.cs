/*
 * Keeps pairs of Outlook appointment IDs and Act! activity IDs, persisted as XML at a file path,
 * and deletes the Act! activity when its Outlook appointment can no longer be found. AddWatchItem
 * stores a new pair and rewrites the file. ScanForDeletes looks up each watched ID in the default
 * calendar's store, asks the activity service to delete the linked activity when the lookup fails,
 * and queues each confirmed delete. MergeItems then drops the queued items from the watch list and
 * saves it.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Act.Outlook.API.Services;
using Act.Outlook.API;

namespace DalviDor.Services
{
    /// <summary>
    /// This class maintains a watchlist for Outlook appointments that also correspond to an Act! activity.
    /// </summary>
    public class AppointmentWatcher : IAppointmentWatcher
    {
        /// <summary>
        /// The pairs being watched; this is the only list written to the file.
        /// </summary>
        private readonly List<AppointmentWatchItem> _watchedItems;
        /// <summary>
        /// Confirmed deletes are queued here so that _watchedItems is not changed while
        /// ScanForDeletes enumerates it.
        /// </summary>
        private readonly List<AppointmentWatchItem> _deletedItems;

        private readonly string _path;
        private readonly object locker = new object();

        public AppointmentWatcher()
        {
            _watchedItems = new List<AppointmentWatchItem>();
            _deletedItems = new List<AppointmentWatchItem>();
        }

        /// <summary>
        /// Chains to this() so the lists exist before LoadItems fills them.
        /// </summary>
        public AppointmentWatcher(string filePath) : this()
        {
            _path = filePath;
            LoadItems();
        }

        private void LoadItems()
        {
            // A missing file is created by saving the current, still empty, list.
            if (!System.IO.File.Exists(_path))
            {
                SaveItems();
            }
            else
            {
                try
                {
                    var xmlser = new XmlSerializer(typeof(List<AppointmentWatchItem>));

                    using (System.IO.TextReader reader = new System.IO.StreamReader(_path))
                    {
                        var watchedItems = (List<AppointmentWatchItem>)xmlser.Deserialize(reader);

                        // A null or empty result leaves the watch list empty, and any read or
                        // parse error is swallowed, so the watcher then starts with no items.
                        if (watchedItems != null && watchedItems.Count > 0)
                        {
                            foreach (AppointmentWatchItem item in watchedItems)
                            {
                                _watchedItems.Add(item);
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }

        private void MergeItems()
        {
            lock (locker)
            {
                // With nothing queued, the file is not rewritten.
                if (_deletedItems.Count == 0) return;

                foreach (var deletedItem in _deletedItems)
                {
                    _watchedItems.Remove(deletedItem);
                }

                SaveItems();
            }
        }

        /// <summary>
        /// Overwrites the whole file with the current list and swallows any I/O error, so memory
        /// and file can then differ.
        /// </summary>
        private void SaveItems()
        {
            try
            {
                var xmlser = new XmlSerializer(typeof(List<AppointmentWatchItem>));
                using (System.IO.TextWriter writer = new System.IO.StreamWriter(_path))
                {
                    xmlser.Serialize(writer, _watchedItems);
                }
            }
            catch (System.Exception)
            {
            }
        }

        public void AddWatchItem(string outlookItemId, string actItemId)
        {
            lock (locker)
            {
                // Duplicates are judged by Outlook ID alone, so a repeat with a different Act! ID
                // is ignored and nothing is saved.
                AppointmentWatchItem item = _watchedItems.FirstOrDefault(i => i.OutlookItemId == outlookItemId);

                if (item != null)
                {
                    return;
                }

                _watchedItems.Add(new AppointmentWatchItem(outlookItemId, actItemId));

                SaveItems();
            }
        }

        /// <summary>
        /// This method goes through each watched item in the list to see if it no longer exists. If it doesn't exist, it deletes the related activity from Act! calendar.
        /// </summary>
        public void ScanForDeletes(Microsoft.Office.Interop.Outlook.Application application)
        {
            var activityService = ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase.Activities;
            if (application == null || activityService == null) return;

            var folder = application.Session.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderCalendar);
            // Every watched ID is resolved against this store.
            string FolderStoreID = folder.StoreID;

            if (_watchedItems.Count > 0)
            {
                foreach (var item in _watchedItems)
                {
                    AppointmentItem aptItem = null;
                    try
                    {
                        // Only a found AppointmentItem keeps its Act! activity. A lookup that
                        // throws, or that returns a different item type, falls through to the
                        // delete step.
                        aptItem = application.Session.GetItemFromID(item.OutlookItemId, FolderStoreID) as AppointmentItem;

                        if (aptItem != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(aptItem);
                            continue;
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                    // Get delete results from Act!
                    try
                    {
                        // Result blocks until the delete completes. False or an exception leaves
                        // the item watched, so a later scan tries again.
                        bool IsItemDeleted = activityService.DeleteActivtyFromActCalendar(item.ActItemId).Result;
                        if (IsItemDeleted)
                            AddToDeletedItems(item);
                    }
                    catch (System.Exception)
                    {
                    }
                }

                // This runs after the loop ends, since removing from _watchedItems inside the
                // foreach would break its enumerator.
                MergeItems();
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
        }

        private void AddToDeletedItems(AppointmentWatchItem aptItem)
        {
            lock (locker)
            {
                _deletedItems.Add(aptItem);
            }
        }
    }
}
