// Stands in for AssetBundles.AssetBundleManager, the asset-bundle server: it records the source
// address and never connects; the bundled scenes are the built-in ones, so loading a level from a
// bundle loads the built-in scene of that name. Operations are enumerators a coroutine can wait on.
using System.Collections;
using UnityEngine.SceneManagement;

namespace AssetBundles
{
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public object Current => null;
        public bool MoveNext() => !IsDone();
        public void Reset() { }
        public abstract bool IsDone();
    }

    public class AssetBundleLoadManifestOperation : AssetBundleLoadOperation
    {
        public override bool IsDone() => true;
    }

    public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
    {
        readonly string levelName;

        public AssetBundleLoadLevelOperation(string levelName)
        {
            this.levelName = levelName;
            SceneManager.LoadScene(levelName);
        }

        public override bool IsDone() => SceneManager.GetActiveScene().name == levelName;
    }

    public static class AssetBundleManager
    {
        static string baseDownloadingURL;

        public static void SetSourceAssetBundleURL(string absolutePath)
        {
            baseDownloadingURL = absolutePath;
        }

        public static AssetBundleLoadOperation Initialize() => new AssetBundleLoadManifestOperation();

        // The built-in scene stands in for the bundle's; this stand-in loads whole scenes only.
        public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
        {
            return new AssetBundleLoadLevelOperation(levelName);
        }
    }
}
