// Stands in for the Unity engine's UI (namespaces UnityEngine.UI and TMPro): the members that the scripts call.
// Layout and drawing are the renderer's: nothing is drawn here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public class LayoutElement : Component
    {
        public float preferredWidth;
    }

    public class Image : Component
    {
        public Color color;
    }
}

namespace TMPro
{
    public class TMP_InputField : Component
    {
        public string text = "";
    }

    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color;

        public void SetText(string sourceText) => text = sourceText;
        public void GraphicUpdateComplete() { }
    }

    public class TMP_Dropdown : Component
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) => this.text = text;
        }

        public List<OptionData> options = new List<OptionData>();
        public Action<int> onValueChanged;
        [SerializeField] int selected;

        // a change of the selection calls the listener, as the engine's dropdown does
        public int value
        {
            get => selected;
            set
            {
                if (value == selected || options.Count == 0) return;
                selected = value;
                onValueChanged?.Invoke(value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            selected = 0;
        }

        public void RefreshShownValue() { }
    }
}
