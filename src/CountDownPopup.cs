/*
 * Plays a countdown on a popup panel. When the panel reports that it has opened, each label is
 * scheduled to pop in one after another and then fade out. The fade of the last label ends by
 * closing the panel. Timers and tweens ignore the time scale, so the countdown also runs while the
 * game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownPopup : MonoBehaviour
{
    public UnityEngine.UI.Text[] countDownText;
    public float timeForTick = 2;
    public int startTick = 3;
    private float currentTickTime;
    private int currentTick;
    private bool isCountDown;
    private PopupPanel panel;
    public event System.Action OnCountDownFinish;

    void Start()
    {
        // If the counts differ, the listener is never added, so the countdown never starts by
        // itself.
        if (startTick != countDownText.Length)
        {
            Debug.LogError("Number of Ticks not equals CoundDown Labels");
            return;
        }
        panel = GetComponent<PopupPanel>();
        panel.onPanelOpened.AddListener(StartCountDown);
        currentTick = startTick;
    }
    
    public void StartCountDown()
    {
        LTDescr lEnd = null;
        for(int i = 0; i < startTick; i++)
        {
            countDownText[i].transform.localScale = Vector3.zero;
            // An earlier countdown faded the label out, so it is shown again.
            Color color = countDownText[i].color;
            color.a = 1;
            countDownText[i].color = color;
            // Label i ticks at (0.5 + i) * timeForTick seconds, so with timeForTick 2 and
            // startTick 3 the ticks come 1, 3 and 5 seconds after opening.
            lEnd = LeanTween.delayedCall(countDownText[i].gameObject, (0.5f + i) * timeForTick, MakeTick).setIgnoreTimeScale(true);
            // Only the last label carries panel.ClosePanel as its callback; the others pass null.
            if (i < startTick-1)
                lEnd.setOnCompleteParam(new object[] { countDownText[i].gameObject, null});
            else
                lEnd.setOnCompleteParam(new object[] { countDownText[i].gameObject , new System.Action(panel.ClosePanel)});
        }
    }

    /// <summary>
    /// Receives the object array set in StartCountDown: the label's game object and an optional
    /// callback, which runs only after that label has faded.
    /// </summary>
    void MakeTick(object obj)
    {
        object[] data = (object[])obj;
        var go = (GameObject)data[0];
        var callback = (System.Action)data[1];
        var ld = LeanTween.scale(go, Vector3.one, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBack);
        if (callback == null)
            ld.setOnComplete(() =>
            {
                LeanTween.textAlpha((RectTransform)go.transform, 0, 1f).setIgnoreTimeScale(true).setEase(LeanTweenType.linear);
            });
        else
            ld.setOnComplete(() => {
                LeanTween.textAlpha((RectTransform)go.transform, 0, 1f).setIgnoreTimeScale(true).setEase(LeanTweenType.linear)
                    .setOnComplete(callback);
            });
    }

    void TryCloseCountDown()
    {
        if (!isCountDown)
        {
            GetComponent<PopupPanel>().ClosePanel();
            Main.AddBackAction(() =>
            {
                Debug.Log("pre invoke pause");
                Game.instance.InvokePause(0f);
            });
        }
    }
}
