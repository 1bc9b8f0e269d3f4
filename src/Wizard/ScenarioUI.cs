using System;
using System.Collections;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// The scenario view. Every voice it plays ships with this client: none is downloaded.
    /// </summary>
    public class ScenarioUI : UIBase
    {
        /// <summary>Whether the story plays its voices.</summary>
        public static bool IsPlayVoice;

        /// <summary>The base name of a story's scenario files.</summary>
        public static string GetScenarioFileBaseName(int sectionId, int classId, int chapterId, int subChapterId, AreaSelectUI.StoryType storyType)
        {
            return string.Format("{0}_{1}_{2:00}_{3}_{4}", sectionId, classId, chapterId, subChapterId, (int)storyType);
        }

        public static IEnumerator CreateTemporaryVoiceDownloadList(Action onCreated)
        {
            yield return null;
            onCreated.Call();
        }

        public static bool IsNeedTemporaryVoiceDownload()
        {
            return false;
        }

        public static string GetTemporaryVoiceDownloadSizeText()
        {
            return "0.0MB";
        }

        /// <summary>Puts a text part in the dialog and sizes it.</summary>
        public static void NtAddPartWithToggle(DialogBase dialog, string text, DialogBase.Size size)
        {
            dialog.SetSize(size);
            var part = new GameObject("Part");
            part.AddComponent<UILabel>().text = text;
            dialog.SetObj(part);
        }
    }
}
