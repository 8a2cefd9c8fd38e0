using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A panel that opens and closes: its object is active only while it shows. Opening pushes a back
/// action that closes it; closing takes that action off.
/// </summary>
public class PopupPanel : MonoBehaviour
{
    public UnityEvent onOpenPanel;
    public UnityEvent onPanelOpened;
    public UnityEvent onClosePanel;
    public UnityEvent onPanelClosed;

    public bool isShowing { get; private set; }

    private Action backAction;

    public void OpenPanel()
    {
        OpenPanel(true);
    }

    public void OpenPanel(bool addBackAction)
    {
        if (isShowing)
        {
            return;
        }
        isShowing = true;
        gameObject.SetActive(true);
        onOpenPanel.Invoke();
        if (addBackAction)
        {
            backAction = ClosePanel;
            Main.AddBackAction(backAction);
        }
        StartCoroutine(Opened());
    }

    /// <summary>
    /// The panel counts as open from the next frame, once its children have started.
    /// </summary>
    IEnumerator Opened()
    {
        yield return null;
        onPanelOpened.Invoke();
    }

    public void ClosePanel()
    {
        if (!isShowing)
        {
            return;
        }
        isShowing = false;
        onClosePanel.Invoke();
        TakeBackAction();
        gameObject.SetActive(false);
        onPanelClosed.Invoke();
    }

    void TakeBackAction()
    {
        if (backAction != null)
        {
            Main.RemoveBackAction(backAction);
            backAction = null;
        }
    }

    void OnDestroy()
    {
        TakeBackAction();
    }
}
