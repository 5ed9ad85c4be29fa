// Stand-in for the Revit API (Autodesk.Revit.DB.UpdaterRegistry): registered updaters, their triggers and
// whether they are enabled. When a transaction commits, each enabled updater whose trigger passes elements
// added in it runs once with those ids, as Revit runs updaters before a commit completes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class UpdaterRegistry
    {
        private class Entry
        {
            public IUpdater Updater;
            public bool Enabled = true;
            public readonly List<(ElementFilter Filter, ChangeType Change)> Triggers = new List<(ElementFilter, ChangeType)>();
        }

        private static readonly Dictionary<Guid, Entry> entries = new Dictionary<Guid, Entry>();

        private static Entry Get(UpdaterId id) =>
            entries.TryGetValue(id.Guid, out var e) ? e : throw new Autodesk.Revit.Exceptions.ArgumentException("The updater " + id.Guid + " is not registered.");

        public static bool IsUpdaterRegistered(UpdaterId id) => entries.ContainsKey(id.Guid);
        public static bool IsUpdaterEnabled(UpdaterId id) => Get(id).Enabled;
        public static void EnableUpdater(UpdaterId id) => Get(id).Enabled = true;
        public static void DisableUpdater(UpdaterId id) => Get(id).Enabled = false;
        public static void UnregisterUpdater(UpdaterId id) { Get(id); entries.Remove(id.Guid); }

        public static void RegisterUpdater(IUpdater updater, bool isOptional)
        {
            if (IsUpdaterRegistered(updater.GetUpdaterId()))
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The updater is already registered.");
            entries[updater.GetUpdaterId().Guid] = new Entry { Updater = updater };
        }

        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change) => Get(id).Triggers.Add((filter, change));

        /// <summary>Stand-in: runs the enabled updaters on the elements added in a committing transaction.</summary>
        internal static void Run(Document document, ICollection<long> addedIds)
        {
            foreach (var entry in entries.Values.ToList())
            {
                if (!entry.Enabled) continue;
                var ids = addedIds.Select(i => document.GetElement(new ElementId(i))).Where(e => e != null
                    && entry.Triggers.Any(t => t.Change.IsAddition && t.Filter.PassesFilter(e))).Select(e => e.Id).ToList();
                if (ids.Count > 0) entry.Updater.Execute(new UpdaterData(document, ids));
            }
        }
    }
}
