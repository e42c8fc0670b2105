/*
 * Holds one store product's localized details: its identifier, numeric price, currency code and
 * symbol, title, description, and a display price string kept in a plain backing field.
 */
using UnityEngine;
using Swift;
using Swift.Infra;

namespace NGameObject.NPurchase
{
  public class LocalizedProduct
  {
    public string ProductID;
    public float PriceFloat;
    public string CurrencyCode;
    public string CurrencySymbolIOS;
    public string Title;
    public string Description;
    
    private string _LocalizedPrice;
    public string LocalizedPrice
    {
      get {
              return _LocalizedPrice;
      }
      set {
        _LocalizedPrice = value;
      }
    }
  }
}
