/*
 * On Awake, builds one child UI object for each sprite in icons, each with a RectTransform and an
 * Image showing that sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconPreview : MonoBehaviour
{
    public Sprite[] icons;
    /// <summary>
    /// Holds only the most recently created child.
    /// </summary>
    private GameObject icon;

    private void Awake()
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icon = new GameObject("icon" + i);
            icon.transform.SetParent(gameObject.transform);
            icon.AddComponent<RectTransform>();
            var img = icon.AddComponent<Image>();
            img.sprite = icons[i];
        }
    }

    private void Update()
    {
        
    }
}
