/*
 * Changes a text's color while the pointer is over it. The color seen at Start is stored and
 * restored on exit, and the hover color keeps the same red, green and blue with a different alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class onhover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Text buttonText;

    private Color originalColor;
    private Color hoverColor;

    void Start()
    {
        originalColor = buttonText.color;
        hoverColor = new Color(originalColor.r, originalColor.g, originalColor.b, 255f);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        buttonText.color = hoverColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        buttonText.color = originalColor;
    }
}
