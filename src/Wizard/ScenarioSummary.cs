using System.Collections.Generic;

namespace Wizard
{
    /// <summary>
    /// The chapters' titles and summaries of a section (Master/ScenarioSummary).
    /// </summary>
    public class ScenarioSummary
    {
        public class Data
        {
            public int section_id;
            public int class_id;
            public int chapter_id;
            public int sub_chapter_id;
            public string Title;
            public string PastSummary;
        }

        private List<Data> _dataList;

        public ScenarioSummary(int sectionId)
        {
            _dataList = Master.Load<List<Data>>("ScenarioSummary").FindAll(data => data.section_id == sectionId);
        }

        public bool IsValid
        {
            get { return _dataList != null; }
        }

        /// <summary>A chapter's summary (subChapterId null: the chapter's own); null if there is none.</summary>
        public Data GetData(int classId, int chapterId, int? subChapterId)
        {
            return _dataList.Find(data => data.class_id == classId && data.chapter_id == chapterId && data.sub_chapter_id == (subChapterId ?? 0));
        }

        public void Dispose()
        {
            _dataList = null;
        }
    }
}
