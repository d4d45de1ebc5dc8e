using System;
using System.Collections.Generic;
using Sollavo.Core;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// The records of a section, known by its active record name: how many there are, which is
    /// active, and the order they show in (positions and records from 1).
    /// </summary>
    public interface ISheetSectionCursor : IIdentifiable<string>
    {
        int RecordCount { get; }

        int ActiveSectionPos { get; set; }

        bool CanAddRecords { get; }

        bool CanDeleteRecords { get; }

        bool AddRecord();

        bool DeleteRecord(int recordNum);

        bool SetSortOrder(IList<int> recordNumbers);

        int SectionPosToRecord(int sectionPos);

        IObservable<ISheetSectionCursor> RecordCountUpdated { get; }

        IObservable<ISheetSectionCursor> ActiveRecordUpdated { get; }
    }
}
