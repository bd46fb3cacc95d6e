/*
 * A single message panel that other handlers open through Instance.ShowPanel with a title, a text
 * and good or bad colouring, and that OK closes.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class NotificationHandler : MonoBehaviour
{
    public static NotificationHandler Instance;
    public TextMeshProUGUI textUI;
    public TextMeshProUGUI titleUI;

    public Color goodColor;
    public Color badColor;

    /// <summary>
    /// Hides itself on load, so it must start active in the scene; later duplicates are ignored.
    /// </summary>
    private void Awake()
    {
        // 实现单例
        if (Instance == null)
        {
            Instance = this;
            gameObject.SetActive(false);
        }
    }

    public void OnBtnOK()
    {
        gameObject.SetActive(false);
    }

    public void ShowPanel(string info, string title, bool isGood)
    {
        titleUI.SetText(title);
        textUI.SetText(info);
        textUI.color = isGood ? goodColor : badColor;
        textUI.GraphicUpdateComplete();

        gameObject.SetActive(true);
    }
}
