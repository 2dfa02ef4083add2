/*
 * Holds the iOS store's references: loading overlay, shop parameters, server-check setting and
 * shop list; no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreIOSFunc : MonoBehaviour
{
    public GameObject loadBack;

    public ShopParameMane shopParameMane;
    public int checkServer;/* 0:オリジナル */
    public ListShopContentMane listShopContentManeC;

}
