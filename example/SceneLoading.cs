using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The loading scene every load goes through: Dummy with its progress label and bar.
    /// </summary>
    public static void BuildLoading()
    {
        GameObject root = Root("Loading");
        Dummy dummy = Add<Dummy>(root);
        dummy.progressLabel = Label("Progress", root.transform);
        dummy.progressBar = Slider("ProgressBar", root.transform);
        root.SetActive(true);
    }
}
