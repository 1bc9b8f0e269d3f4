using System.Collections.Generic;

namespace Wizard
{
    /// <summary>
    /// The story sections of the master data (Master/StorySection).
    /// </summary>
    public class StorySection
    {
        public List<StorySectionData> DataList = Master.Load<List<StorySectionData>>("StorySection");

        /// <summary>True when the section being played is a limited-time story.</summary>
        public bool IsLimitedStory
        {
            get
            {
                StorySectionData section = GetSectionData(AreaSelectUI._selectSectionId);
                return section != null && section.IsLimited;
            }
        }

        public StorySectionData GetSectionData(int sectionId)
        {
            return DataList.Find(section => section.Id == sectionId);
        }
    }
}
