/*
 * The swiped page list of the Building menu: a swipe left or right over it (press to release, more
 * than 50 px) moves container to the next or previous of its child pages and sets CurrentPage.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollSnapRect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary> The page shown, from 0; it stays when the menu is loaded again. </summary>
    public static int CurrentPage;
    public RectTransform container;
    public float pageWidth = 720f;
    Vector2 pressPosition;

    void Start()
    {
        ShowPage();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressPosition = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        float swipe = eventData.position.x - pressPosition.x;
        if (swipe < -50f && CurrentPage < container.childCount - 1)
        {
            CurrentPage++;
        }
        else if (swipe > 50f && CurrentPage > 0)
        {
            CurrentPage--;
        }
        ShowPage();
    }

    void ShowPage()
    {
        container.anchoredPosition = new Vector2(-CurrentPage * pageWidth, container.anchoredPosition.y);
    }
}
