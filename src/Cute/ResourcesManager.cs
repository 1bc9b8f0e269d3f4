/*
 * Maps asset kinds to folders under Resources and loads assets from there by path.
 * GetAssetTypePath joins a kind's folder and an asset name, and LoadObject passes that path to
 * Resources.Load without reading its caching or async flags. An asset group is a list of paths
 * kept in a shared set from LoadAssetGroupAsync until RemoveAssetGroup. The group load loads no
 * asset itself and finishes one frame later. The callback form runs that coroutine on this
 * component, then calls onFinish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Cute
{
    /// <summary>
    /// Loads the game's assets by kind: each kind has its folder under Resources. Asset groups are
    /// the paths a scene loads together before it uses them and releases when it closes.
    /// </summary>
    public class ResourcesManager : MonoBehaviour
    {
        public enum AssetLoadPathType
        {
            ClassCharaEncampment,
            ClassCharaFrameTexture,
            ClassCharaMaterial,
            ClassCharaMesh,
            ClassCharaSpine,
            ClassCharaStory,
            ClassCharaTexture,
            Effect2D,
            StorySubChapterBtnTexture,
            StoryChapterHeader,
            StoryMap,
            ItemIcon,
        }

        private static readonly Dictionary<AssetLoadPathType, string> AssetFolders = new Dictionary<AssetLoadPathType, string>
        {
            { AssetLoadPathType.ClassCharaEncampment, "ClassChara/Encampment/" },
            { AssetLoadPathType.ClassCharaFrameTexture, "ClassChara/FrameTexture/" },
            { AssetLoadPathType.ClassCharaMaterial, "ClassChara/Material/" },
            { AssetLoadPathType.ClassCharaMesh, "ClassChara/Mesh/" },
            { AssetLoadPathType.ClassCharaSpine, "ClassChara/Spine/" },
            { AssetLoadPathType.ClassCharaStory, "ClassChara/Story/" },
            { AssetLoadPathType.ClassCharaTexture, "ClassChara/Texture/" },
            { AssetLoadPathType.Effect2D, "Effect/2D/" },
            { AssetLoadPathType.StorySubChapterBtnTexture, "Story/SubChapterBtn/" },
            { AssetLoadPathType.StoryChapterHeader, "Story/ChapterHeader/" },
            { AssetLoadPathType.StoryMap, "Story/Map/" },
            { AssetLoadPathType.ItemIcon, "Item/Icon/" },
        };

        private readonly HashSet<string> _loadedAssetPaths = new HashSet<string>();

        /// <summary>Paths of the card assets the card list loaded; released as one group.</summary>
        public List<string> CardListAssetPathList = new List<string>();

        /// <summary>The path of an asset of the given kind, for a load or for an asset group.</summary>
        public string GetAssetTypePath(string assetName, AssetLoadPathType type, bool isLoadPath = true)
        {
            // A kind with no folder entry throws KeyNotFoundException, and isLoadPath is not read,
            // so load paths and group paths are the same. For example, Effect2D with "x" gives
            // "Effect/2D/x".
            return AssetFolders[type] + assetName;
        }

        public T LoadObject<T>(string path, bool isCache = true, bool isAsync = false) where T : UnityEngine.Object
        {
            return Resources.Load<T>(path);
        }

        public UnityEngine.Object LoadObject(string path, bool isCache = true, bool isAsync = false)
        {
            return Resources.Load(path);
        }

        public IEnumerator LoadAssetGroupAsync(List<string> paths)
        {
            foreach (string path in paths)
            {
                // The set holds a path only once, even if it is listed twice or in two groups.
                _loadedAssetPaths.Add(path);
            }
            // The group counts as ready one frame after the coroutine starts.
            yield return null;
        }

        public void StartCoroutine_LoadAssetGroupAsync(List<string> paths, Action onFinish)
        {
            // The coroutine runs on this component, so onFinish is reached only while the Toolbox
            // object stays active.
            StartCoroutine(LoadAndCall(paths, onFinish));
        }

        private IEnumerator LoadAndCall(List<string> paths, Action onFinish)
        {
            yield return LoadAssetGroupAsync(paths);
            // onFinish may be null, and then only the group load runs.
            if (onFinish != null)
            {
                onFinish();
            }
        }

        public void RemoveAssetGroup(List<string> paths)
        {
            foreach (string path in paths)
            {
                // Each path is removed outright, so a path that another open group shares leaves
                // the set as well.
                _loadedAssetPaths.Remove(path);
            }
        }
    }
}
