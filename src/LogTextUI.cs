/*
 * Shows a short message line. Show(str, type) sets the text, colours it green for good and red for
 * error, restarts the 2-second timer and brings the panel to the front. Update counts the timer
 * down and hides the panel when it runs out. A new message replaces the current one and restarts
 * the full time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 短暂显示的提示文字
/// </summary>
public class LogTextUI : MonoBehaviour, IUIManager
{
    private const float showTime = 2;
    private Text logText;
    private float leftTime;

    public void Init()
    {
        logText = transform.Find("Text").GetComponent<Text>();
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Show(string str, LogType type)
    {
        logText.text = str;
        logText.color = type == LogType.LogType_good ? Color.green : Color.red;
        leftTime = showTime;
        Show();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    void Update()
    {
        leftTime -= Time.deltaTime;
        if (leftTime <= 0)
        {
            Hide();
        }
    }
}
