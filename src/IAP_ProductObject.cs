/*
 * Asset holding one store product's ID and type, which IAPManager registers with Unity IAP.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAP_ProductObject : ScriptableObject
{
    public string productID;
    public ProductType productType;
}
