using UnityEngine;

public class DoubleItemScript : MonoBehaviour {

    public ShopItemScript Left;
    public ShopItemScript Right;

    /// <summary>
    /// Hides the right cell when a row holds a single item.
    /// </summary>
    public void SetOdd()
    {
        //виключаємо второй обьект(щоб було по 2 обьекти) в рядку
        Right.gameObject.SetActive(false);

    }

    public void SetEven()
    {
        //Активуємо обьект
        Right.gameObject.SetActive(true);
    }

    /// <summary>
    /// A row counts as even (two items) exactly when its right cell is active.
    /// </summary>
    public bool isEven()
    {
        return Right.gameObject.activeSelf;
    }
}
