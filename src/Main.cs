using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of every scene's entry point: the scene flow (every load goes through the Loading scene),
/// the back actions run by the Escape key, and the build flags.
/// </summary>
public class Main : MonoBehaviour
{
    public static Main instance;
    public static string sceneToLoad;
    public static string payment;
    public static bool unlock;

    public const string loadingScene = "Loading";

    public string gameScene = "Game";
    public string menuScene = "Menu";

    /// <summary>
    /// Back actions, the last one on top; Escape runs the top one, which takes itself off when it
    /// should.
    /// </summary>
    private static List<Action> backActions = new List<Action>();

    protected virtual void Awake()
    {
        instance = this;
        CheckBuildParams();
    }

    protected virtual void Start()
    {
    }

    void Update()
    {
        if (instance == this && Input.GetKeyDown(KeyCode.Escape) && backActions.Count > 0)
        {
            backActions[backActions.Count - 1]();
        }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Loads a scene through the Loading scene; with addBackAction the back action that returns to
    /// the current scene is pushed first.
    /// </summary>
    public static void LoadSceneS(string name, bool addBackAction = true)
    {
        if (addBackAction)
        {
            string current = SceneManager.GetActiveScene().name;
            AddBackAction(() =>
            {
                RemoveBackAction();
                LoadSceneS(current, false);
            });
        }
        sceneToLoad = name;
        SceneManager.LoadScene(loadingScene);
    }

    public static void AddBackAction(Action action)
    {
        backActions.Add(action);
    }

    public static void AddEmptyBackAction()
    {
        AddBackAction(() => { });
    }

    public static void RemoveBackAction()
    {
        if (backActions.Count > 0)
        {
            backActions.RemoveAt(backActions.Count - 1);
        }
    }

    /// <summary>
    /// Takes off one given action wherever it stands (a popup closing or going away with its scene).
    /// </summary>
    public static void RemoveBackAction(Action action)
    {
        int index = backActions.LastIndexOf(action);
        if (index >= 0)
        {
            backActions.RemoveAt(index);
        }
    }

    public static void CreateActionList()
    {
        backActions = new List<Action>();
    }

    public static void CheckBuildParams()
    {
        AMConfigsParser.AMBuildParams buildParams = AMConfigsParser.AMParseJsonConfig.GetAMBuildParams();
        unlock = buildParams.unlock;
        payment = buildParams.payment;
    }
}
