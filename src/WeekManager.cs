/*
 * Shows one week header per five blocks of AllTasksManager.Instance.size_Block, labelled W1, W2
 * and so on, with colours that alternate. Update calls RefreshWeekSize whenever size_Block differs
 * from the last rounded value. RefreshWeekSize rounds size_Block up to a multiple of five and
 * writes it back, so on the next frame the two values match.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WeekManager : MonoBehaviour
{
    public GameObject WeekPrefab;
    public Color OddColor;
    public Color EvenColor;

    private List<GameObject> WeekInstances = new List<GameObject>();
    private int Temp_size;


    public void RefreshWeekSize(){
        if(WeekPrefab == null){
            return;
        }

        
        // Rounds up to whole weeks: 12 gives 10, then 15, which makes three headers.
        Temp_size = AllTasksManager.Instance.size_Block / 5 * 5;

        
        if(AllTasksManager.Instance.size_Block % 5 != 0){
            Temp_size += 5;
        }
        
        AllTasksManager.Instance.size_Block =  Temp_size;

        
        //delete Old
        for (int i = WeekInstances.Count - 1; i >= Temp_size / 5; i--)
        {
            GameObject obj = WeekInstances[i];
            WeekInstances.Remove(obj);
            Destroy(obj);
        }

        //instantiate new
        for (int i = 0; i < Temp_size / 5 ; i++)
        {
            if (i >= WeekInstances.Count)
            {
                GameObject instance = Instantiate(WeekPrefab, this.transform);
                WeekInstances.Add(instance);
            }

            WeekInstances[i].transform.Find("Text (TMP)").GetComponent<TextMeshProUGUI>().SetText("W" + (i + 1).ToString());

            // Even indices (W1, W3, ...) get EvenColor.
            WeekInstances[i].GetComponent<Image>().color = (i % 2 == 0) ? EvenColor : OddColor;

            
        }
    }




void Update()
    {
        if (AllTasksManager.Instance != null && Temp_size != AllTasksManager.Instance.size_Block)
        {
            RefreshWeekSize();
        }

    }
}
