/*
 * Loads three XML-backed parameter sets once, in the static constructor on the class's first use,
 * and shares them through static fields.
 */
using UnityEngine;

public static class AllXmlParameters
{
    static AllXmlParameters() 
    {
        itemsInfo = new ItemsInfo("xml/Items");
        baseParametersInfo = new BaseParametersInfo("xml/StickmanProgress");
        shopAdditionalItemsInfo = new ShopAdditionalItemsInfo("xml/ShopItems");
    }


    public static ItemsInfo itemsInfo ;
    public static BaseParametersInfo baseParametersInfo;
    public static ShopAdditionalItemsInfo shopAdditionalItemsInfo;
}
