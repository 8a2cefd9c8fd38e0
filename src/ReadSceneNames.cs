using System.IO;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

	public class ReadSceneNames : MonoBehaviour
	{
		public string[] scenes;

#if UNITY_EDITOR
		void OnValidate()
		{
			var editorBuildSettingsScenes = EditorBuildSettings.scenes;
			var sceneNameList = new string[editorBuildSettingsScenes.Length];

			for (var sceneIndex = 0; sceneIndex < editorBuildSettingsScenes.Length; ++sceneIndex)
			{
				var sceneAssetPath = editorBuildSettingsScenes[sceneIndex].path;
				sceneNameList[sceneIndex] = Path.GetFileNameWithoutExtension(sceneAssetPath);
			}

			scenes = sceneNameList;
		}
#endif
	}
