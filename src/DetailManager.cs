/*
 * Shows one task's id, owner name and cost in a detail row, refreshing the text every frame from
 * taskData, and opens the edit panel for that task when the row is clicked.
 */
using UnityEngine;
using TMPro;

public class DetailManager : MonoBehaviour
{
    public TaskData taskData;

    public TextMeshProUGUI IDText;
    public TextMeshProUGUI OwnerText;
    public TextMeshProUGUI CostText;

    public void Refresh()
    {
        if (taskData != null &&
            OwnerText != null && 
            CostText != null &&
            IDText != null)
        {
            IDText.SetText(taskData.id.ToString());
            OwnerText.SetText(taskData.owner.name);
            CostText.SetText(taskData.cost.ToString());
        }
    }

    void Update()
    {
        Refresh();
    }

    public void OnDetailClicked()
    {
        EditHandler.Instance.OnBtnShow(taskData);
    }
}
