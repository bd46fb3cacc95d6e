/*
 * Draws one task as a bar over a row of background tiles, measured in tile widths. Awake creates
 * the bar from IntelPrefab. Each Update places and sizes the bar from taskData's start and
 * duration. When size changes, Update adds or destroys tiles under the "BG tiles" child until
 * there are exactly size of them, then widens the layout element and rebuilds the parent layout. A
 * click passes taskData to the edit handler.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TaskManager : MonoBehaviour
{

    public GameObject BlockPrefab;
    public GameObject IntelPrefab;

    private RectTransform taskInstance;

    public TaskData taskData = new TaskData();

    public int size = 10;

    private int size_temp;

    private List<GameObject> BlocksInstance = new List<GameObject>();

    private void Awake()
    {
        taskInstance = Instantiate(IntelPrefab, transform).GetComponent<RectTransform>();
    }

    public void Refresh()
    {
      

    }
    
    public void RefreshTaskInstance()
    {
        if (taskInstance == null)
        {
            taskInstance = Instantiate(IntelPrefab, transform).GetComponent<RectTransform>();
        }
        if (taskData != null)
        {
            // Start and duration are counted in tiles: with 40-wide tiles, start 3 and duration 2
            // give x 120 and width 80.
            taskInstance.anchoredPosition = new Vector2(taskData.start * BlockPrefab.GetComponent<RectTransform>().sizeDelta.x, 0);
            taskInstance.sizeDelta = new Vector2(BlockPrefab.GetComponent<RectTransform>().sizeDelta.x * taskData.duration, BlockPrefab.GetComponent<RectTransform>().sizeDelta.y);
            taskInstance.GetComponentInChildren<TextMeshProUGUI>().SetText(taskData.name);
        }
        else 
        {
            // With no task data, the bar shrinks to zero size.
            taskInstance.position = new Vector3(0,0,0);
            taskInstance.sizeDelta = new Vector2(0,0);
        }
    }

    void Update()
{
    if (BlockPrefab == null || taskInstance == null)
    {
        return;
    }

        
        RefreshTaskInstance();
        

    // size_temp starts at 0, so the first frame with a nonzero size builds the tiles.
    if (size_temp != size)
    {
        size_temp = size;
                
        // Removes from the end backwards, so index i stays valid while items are taken out.
        for (int i = BlocksInstance.Count - 1; i >= size; i--)
        {
            GameObject obj = BlocksInstance[i];
            BlocksInstance.Remove(obj);
            Destroy(obj);
        }

        for (int i = 0; i < size; i++)
        {
            if (i >= BlocksInstance.Count)
            {
                GameObject instance = Instantiate(BlockPrefab,this.transform.Find("BG tiles"));
                BlocksInstance.Add(instance);
            }
        }

        // Sets the row width to the tile count times the tile width, so the parent layout can give
        // it room.
        GetComponent<LayoutElement>().preferredWidth = size_temp * (BlockPrefab.GetComponent<RectTransform>().sizeDelta.x);
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.parent.GetComponent<RectTransform>());
    }

}

    public void OnTaskClicked()
    {
        EditHandler.Instance.OnBtnShow(taskData);
    }
}
