using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragNDropObject : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler 
{
    const float returnSpeed = 15;

    [SerializeField, Header("Events")]
    public UnityEvent onDragStarted;

    [SerializeField, Header("Events")]
    public UnityEvent onDragCompleted;

    public static GameObject draggingObject;
    public static DragNDropPlaceholder currentPlaceholder;

    public bool useTweenForReturn = true;
    public LeanTweenType easeType = LeanTweenType.easeOutQuad;

    CanvasGroup group;
    BoxCollider2D bc;

    Vector3 initScale;

    Vector3 tempV3;

    void Awake()
    {
        //если компонент RectTransform, т.е. объект UI, для которого нужен CanvasGroup
        if (GetComponent<RectTransform>() != null)
        {
            group = GetComponent<CanvasGroup>();

            if (group == null)
                group = gameObject.AddComponent<CanvasGroup>();
        }
        //если 2д объект с BoxCollider2D из спрайта
        else
        {
            //проверка для камеры
            if (Camera.main.gameObject.GetComponent<Physics2DRaycaster>() == null)
            {
                Camera.main.gameObject.AddComponent<Physics2DRaycaster>();
            }

            //проверка для 2D-коллайдера
            bc = GetComponent<BoxCollider2D>();

            if (bc == null)
            {
                bc = gameObject.AddComponent<BoxCollider2D>();
            }

            // Trigger, so the collider gets pointer hits without taking part in physics.
            bc.isTrigger = true;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        draggingObject = gameObject;
        currentPlaceholder = transform.parent.GetComponent<DragNDropPlaceholder>();

        // Saved so the object gets back its own scale when dropped, whether or not the drop lands
        // on a placeholder.
        initScale = transform.localScale;

        //сделал условие на существование плейсхолдера, т.к. при ненахождении плейсхолдера, элемент будет в
        //корневом камвасе, а значит охватит собой весь экран, заблокировав другие взаимодействия с UI
        //а это плохо!
        if (currentPlaceholder != null)
        {
            //делаем корневым элементом для перетаскивания, чтобы не зависать от слоев, отключащих обработку рэйкастов
            transform.SetParent(transform.root, true);
        }

        //если спрайт, относительно родительской логики
        if (bc)
        {
            //отработка масштаба у спрайтов
            //отнимаем плейсхолдер
            tempV3 = transform.localScale;
            // Dividing by the new parent's world scale keeps the sprite the same size on screen,
            // e.g. local 1 under a parent scaled 2 becomes 0.5.
            tempV3.x /= transform.parent.lossyScale.x;
            tempV3.y /= transform.parent.lossyScale.y;
            tempV3.z /= transform.parent.lossyScale.z;
            transform.localScale = tempV3;
        }

        // Turned off so the drop raycast reaches the placeholder under the dragged object rather
        // than the object itself.
        if (group)
            group.blocksRaycasts = false;

        //отключаем коллайдер, чтобы не цепляться за контейнеры
        if (bc)
            bc.enabled = false;

        onDragStarted.Invoke();
    }

    public void OnDrag(PointerEventData eventData)
    {
        //заставляем элемент следовать за курсором
        transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (group)
            group.blocksRaycasts = true;

        //включаем коллайдер, чтобы уже корректно цепляться за контейнеры
        if (bc)
            bc.enabled = true;

        //если не нашел плейсхолдер, то возвращается в начальную позицию
        if (currentPlaceholder == null)
        {
            transform.localScale = initScale;
            draggingObject = null;
        }
        else
        {
            if (useTweenForReturn)
            {
                //set return speed depending on the distance between the current position and the placeholders
                float distance = Vector2.Distance(transform.position, currentPlaceholder.transform.position);
                LeanTween.move(gameObject, currentPlaceholder.transform.position, Mathf.Clamp(distance / returnSpeed, 0, 0.4f)).setEase(easeType).setOnComplete(CompleteDrag).setIgnoreTimeScale(true);
            }
            else
            {
                CompleteDrag();
            }
        }
    }

    void CompleteDrag()
    {
        // Reparented without keeping world position, so the local zero position and the saved
        // scale snap it to the slot centre.
        transform.SetParent(currentPlaceholder.transform, false);
        transform.localPosition = Vector3.zero;
        transform.localScale = initScale;

        onDragCompleted.Invoke();

        // The listener gets the item and whether it is on the allowed list, even when
        // onlyAllowedObjects is off.
        currentPlaceholder.onItemDropped.Invoke(gameObject, currentPlaceholder.CheckAllowedObjects(this));
        draggingObject = null;
    }
}
