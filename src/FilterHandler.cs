/*
 * Backs the filter panel: choosing an attribute shows the string or numeric input, and confirming
 * copies the dropdown and input values into DataFilter's static filter and reapplies it to the
 * chart.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FilterHandler : MonoBehaviour
{
    public TMP_Dropdown TargetAttributeDropdown;
    public TMP_Dropdown ComparatorDropdown;
    public TMP_InputField StringInput;
    public TMP_InputField NumericInput;

    public GameObject NumericPanel;
    public GameObject StringPanel;

    public TargetAttributeType targetAttributeType;

    public void OnTargetAttributeChanged()
    {
        // The dropdown index is cast straight to TargetAttributeType, so the options must be
        // listed in the enum's order.
        targetAttributeType = (TargetAttributeType)TargetAttributeDropdown.value;

        switch (targetAttributeType)
        {
            case TargetAttributeType.None:
                NumericPanel.SetActive(false);
                StringPanel.SetActive(false);
                break;

            case TargetAttributeType.TaskName:
            case TargetAttributeType.Owner:
                NumericPanel.SetActive(false);
                StringPanel.SetActive(true);
                break;

            case TargetAttributeType.ID:
            case TargetAttributeType.Cost:
            case TargetAttributeType.Start:
            case TargetAttributeType.Duration:
            case TargetAttributeType.Deadline:
                NumericPanel.SetActive(true);
                StringPanel.SetActive(false);
                break;
        }
    }

    public void OnBtnConfirm()
    {
        int _FiltNumber = 0;
        // Text that is not a whole number becomes 0, so an empty numeric box filters against 0.
        if (!int.TryParse(NumericInput.text, out _FiltNumber))
        {
            _FiltNumber = 0;
        }
        Debug.Log(_FiltNumber.ToString());

        // All four settings are copied whatever the attribute, and GetData reads only those that
        // attribute uses; the comparator index must likewise follow ComparatorType's order.
        DataFilter.filtType = (TargetAttributeType)TargetAttributeDropdown.value;
        DataFilter.Comparator = (ComparatorType)ComparatorDropdown.value;
        DataFilter.filtString = StringInput.text;
        DataFilter.filtNumber = _FiltNumber;

        // Reruns the filter and pushes the result to AllTasksManager.
        DataFilter.UpdateData();

        // hidden self
        gameObject.SetActive(false);
    }

    public void OnBtnCancel()
    {
        // 隐藏自己
        gameObject.SetActive(false);
    }

    public void OnBtnShow() 
    {
        // 打开自己
        gameObject.SetActive(true);
    }
}
