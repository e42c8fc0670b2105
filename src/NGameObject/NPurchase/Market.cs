using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Swift;
using Swift.Infra;
using Logic;
using Logic.NEvent;
using Logic.NPerform;
using Logic.NPerform.NGame.NPurchase;
using Logic.NPerform.NGame.NOperate;
using Logic.NTable.NDynamic;
using UIBase;
using UIBase.NComponent;
using NGameProcess.NStatic;
using NGameProcess.NField;
using NGameProcess.NLobby;
using NGameProcess.NTitle;

namespace NGameObject.NPurchase
{
  public class Market
  {
    public bool RestoreTest { get; set; }
    public NNative.StoreListener storeListener;
    private LogicHandler logicHandler;
    
    private GameObject gameObject;
    private Component component;

    #region CTOR
    public Market()
    {
      Debug.Log("IAP Market construct ");
      storeListener = new NNative.StoreListener();
      logicHandler = new LogicHandler();
      gameObject = new GameObject("Market");
      Logic.NEvent.Static.Purchase = logicHandler;
    }
    #endregion

    #region public
    public void Run()
    {      
      Debug.Log("IAP Market run ");
      if (null != component) return;
      
      try { Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Load(); }
      catch (System.Exception e) { UnityEngine.Debug.LogException(e); }
      
      component = gameObject.AddComponent<Component>();
    }

    public void Initialize()
    {
      logicHandler.Initialize();
    }

    public bool IsInitialized()
    {
      return logicHandler.IsInitialized();
    }

    public bool IsPending()
    {
      return storeListener.IsPending() || (0 != component.ReceiptCount());
    }

    public LocalizedProduct GetLocalProduct(uint purchaseIndex)
    {
      Purchase productData;
      Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Tree.TryGetValue(purchaseIndex, out productData);
      if(null == productData)
        return null;
      return GetLocalProduct(productData.Code);
    }

    public LocalizedProduct GetLocalProduct(string pruductCode)
    {
      return storeListener.GetProduct(pruductCode);
    }

    public bool Restore()
    {
      component.ClearReceipt();
      
      return storeListener.Restore();
    }
    #endregion
    
    #region Component
    private class Component : MonoBehaviour
    {
        private float lastSendTick;
        private Swift.Infra.IChannel lastChannel;

        #region ReceiptIO
        private int receiptVersion = 1;
#if UNITY_EDITOR
        private string receiptPath { get { return UnityEngine.Application.persistentDataPath + "/TestReceipt.dat"; } }
#else
        private string receiptPath { get { return UnityEngine.Application.persistentDataPath + "/Receipt.dat"; } }
#endif
        private Dictionary<long, Receipt> receiptTree = new Dictionary<long, Receipt>();

        #endregion

        #region MonoBehaviour

        private void Start()
        {
          Debug.Log("IAP Market Start ");
          lastSendTick = Time.realtimeSinceStartup;
          LoadReceipt();

          Logic.Static.Entity.SetGoogleStoreType();
        }

        #region Receipt List
        public void AddReceipt(Receipt receipt)
        {
            Trace.Breadcrumb("IAP AddReceipt  (" + receipt.ProductID + ", " + receipt.OrderNo +") " + receipt.TransactionID);
            if(receiptTree.ContainsKey(receipt.OrderNo))
            {
              Debug.Log("IAP AddReceipt Exist OrderNo : "+ receipt.OrderNo);
              Trace.Breadcrumb("IAP AddReceipt Exist OrderNo: " + receipt.OrderNo);
              return;
            }
          
            receiptTree.Add(receipt.OrderNo, receipt);
            
            SaveReceipt();
        }

        public Receipt RemoveReceipt(long orderNo)
        {
            Trace.Breadcrumb("IAP RemoveReceipt: " + orderNo);
            lastSendTick = 0f;
            Receipt ret = null;
            
            receiptTree.TryGetValue(orderNo, out ret);
            if (ret == null)
            {
                Trace.Breadcrumb("IAP RemoveReceipt Not Exist");
                return null;
            }

            receiptTree.Remove(ret.OrderNo);
            
            SaveReceipt();
            return ret;
        }

        public void ClearReceipt()
        {
            Trace.Breadcrumb("IAP ClearReceipt");
            receiptTree.Clear();
        }
        
        public void ClearReceiptVerify()
        {
            Trace.Breadcrumb("IAP ClearReceiptVerify");
            foreach (KeyValuePair<long, Receipt> kv in receiptTree)
            {
                kv.Value.VerifyFailCount = 0;
            }
        }

        public int ReceiptCount()
        {
            return receiptTree.Count;
        }

        public Receipt VerifyFailReceipt(long orderNo)
        {
            
            Receipt ret = null;
            
            receiptTree.TryGetValue(orderNo, out ret);
            if (ret == null)
            {
                return null;
            }
            
            ret.VerifyFailCount++;
            return ret;
        }
        #endregion
        
        private void Update()
        {
            if (false == Logic.Static.Entity.IsRun || null == Logic.Static.Entity.Channel)
                return;
            
            if (lastChannel != Logic.Static.Entity.Channel)
            {
                lastChannel = Logic.Static.Entity.Channel;
                Debug.Log("IAP QA_ReadPurchase.Send "+ Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Version);
                QA_StoreType.Send(Logic.Static.Entity.StoreType);
                QA_ReadEventPackage.Send(Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.Version);
                QA_ReadPurchase.Send(Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Version);
                Static.Instance.Market.Restore();
                return;
            }
            
            if (false == Static.Instance.Market.IsInitialized())
                return;
            
            if (0 == receiptTree.Count)
                return;
            
            float realTime = Time.realtimeSinceStartup;

            if (3.0f > realTime - lastSendTick)
                return;
            
            lastSendTick = realTime;
            

            Receipt receipt = null;
            foreach (KeyValuePair<long, Receipt> kv in receiptTree)
            {
                receipt = kv.Value;
                if (0 < receipt.VerifyFailCount)
                {
                    receipt = null;
                    continue;
                }
                else
                    break;
            }
            if (receipt == null) return;

            if (true == Static.Instance.Market.RestoreTest)
            {
              Static.Instance.Market.RestoreTest = false;
              Disconnect dis = new Disconnect();
              dis.Execute();
              return;
            }
#if UNITY_EDITOR
            bool test = true;
#else
            bool test = false;
#endif
            if(false == test)
            {
              //google
              if(Logic.Static.Entity.StoreType == 1)
              {
                string playStorePurchaseData = receipt.android.purchaseData;
                string playStorePurchaseSignature = receipt.android.dataSignature;
                CN_ReceiptData.SendGoogle(playStorePurchaseData, playStorePurchaseSignature);
              }
              else if(Logic.Static.Entity.StoreType == 2)
              {
                //apple
                string data = receipt.StoreReceipt;
                Debug.Log("IAP CN_ReceiptData.Send " + data);
                StringBuilder logBuf = new StringBuilder();
                logBuf.Append("IAP CN_ReceiptData.Send: ");
                logBuf.Append(receipt.ProductID);
                logBuf.Append(", ");
                logBuf.Append(receipt.OrderNo);
                logBuf.Append(", ");
                logBuf.Append(receipt.TransactionID);
                Trace.Breadcrumb(logBuf.ToString());
                CN_ReceiptData.SendApple(data);
              }
              else
              {
                return;
              }
            }
            string isoCountryCode = NToy.Static.Instance.Facade.Country;
            string locCurrency = string.Empty;
            string locPrice = "0";
            LocalizedProduct loc = Static.Instance.Market.GetLocalProduct(receipt.ProductID);
            if(null != loc)
            {
              locCurrency = loc.CurrencyCode;
              locPrice = loc.PriceFloat.ToString();
            }
            
            string txt = string.Format("IAP QA_Purchase.Send {0}/{1}/{2}/{3}/{4}/{5}/{6}", test, receipt.OrderNo, isoCountryCode, locCurrency, locPrice, receipt.ProductID, receipt.TransactionID);
            Debug.Log(txt);
            StringBuilder sb = new StringBuilder();
            sb.Append("IAP QA_Purchase.Send: ");
            sb.Append(receipt.ProductID);
            sb.Append(", ");
            sb.Append(receipt.OrderNo);
            sb.Append(", ");
            sb.Append(receipt.TransactionID);
            Trace.Breadcrumb(sb.ToString());
            QA_Purchase.Send(test, receipt.OrderNo, isoCountryCode, locCurrency, locPrice, receipt.ProductID, receipt.TransactionID, receipt.RestoreType);
        }
        #endregion
        
        void SaveReceipt()
        {
            string path = receiptPath;
            if (0 == receiptTree.Count)
            {
                UnityEngine.Debug.Log("IAP Clear saved receipt ");
                System.IO.File.Delete(path);
                return;
            }
            
            try
            {
              Swift.Infra.IO.DeviceWriter writer = new Swift.Infra.IO.DeviceWriter();
              writer.BeginStream(path);

              writer.WriteInt(receiptVersion);
              writer.WriteInt(receiptTree.Count);
              foreach (KeyValuePair<long, Receipt> kv in receiptTree)
              {
                  writer.WriteString(kv.Value.ProductID);
                  writer.WriteLong(kv.Value.OrderNo);
                  writer.WriteString(kv.Value.TransactionID);
                  writer.WriteInt(kv.Value.VerifyFailCount);
                  writer.WriteString(kv.Value.StoreReceipt);
                  if (null != kv.Value.android)
                  {
                      writer.WriteString(kv.Value.android.orderId);
                      writer.WriteString(kv.Value.android.packageName);
                      writer.WriteString(kv.Value.android.productId);
                      writer.WriteLong(kv.Value.android.purchaseTime);
                      writer.WriteInt(kv.Value.android.purchaseState);
                      writer.WriteString(kv.Value.android.developerPayload);
                      writer.WriteString(kv.Value.android.purchaseToken);
                      writer.WriteString(kv.Value.android.purchaseData);
                      writer.WriteString(kv.Value.android.dataSignature);
                      writer.WriteString(kv.Value.android.skuDetails);
                      writer.WriteString(kv.Value.android.campaignId);
                  }
                  else
                  {
                    writer.WriteString(string.Empty);
                    writer.WriteString(string.Empty);
                    writer.WriteString(string.Empty);
                    writer.WriteLong(0);
                    writer.WriteInt(0);
                    writer.WriteString(string.Empty);
                    writer.WriteString(string.Empty);
                    writer.WriteString(string.Empty);
                    writer.WriteString(string.Empty);
                    writer.WriteString(string.Empty);
                    writer.WriteString(string.Empty);
                  }
              
                  writer.WriteInt(kv.Value.RestoreType);
              }

              writer.End();
              UnityEngine.Debug.Log("IAP Save receipt "+path);
            }
            catch (System.Exception exe)
            {
              UnityEngine.Debug.LogException(exe);
            }
        }

        void LoadReceipt()
        {
          string path = receiptPath;
          
          if(false == System.IO.File.Exists(path))
            return;
            
          Swift.Infra.IO.DeviceReader reader = new Swift.Infra.IO.DeviceReader(path);

          receiptTree.Clear();
          
          int version = reader.ReadInt();
          int count = reader.ReadInt();
          for (int i = 0; i < count; ++i)
          {
              string productID = reader.ReadString();
              long orderNo = reader.ReadLong();
              
              Receipt receipt = new Receipt(productID, orderNo);

              receipt.TransactionID = reader.ReadString();
              receipt.VerifyFailCount = reader.ReadInt();
              receipt.StoreReceipt = reader.ReadString();

              string androidOrderId = reader.ReadString();
              string androidPackageName = reader.ReadString();
              string androidProductID = reader.ReadString();
              long androidPurchaseTime = reader.ReadLong();
              int androidPurchaseState = reader.ReadInt();
              string androidDeveloperPayload = reader.ReadString();
              string androidPurchaseToken = reader.ReadString();
              string androidPurchaseData = reader.ReadString();
              string androidDataSignature = reader.ReadString();
              string androidSkuDetails = reader.ReadString();
              string androidCampaignId = reader.ReadString();
              if (false == string.IsNullOrEmpty(androidOrderId))
                  receipt.android = new Receipt.AndroidRecipt(androidOrderId, androidPackageName, androidProductID,
                      androidPurchaseTime, androidPurchaseState, androidDeveloperPayload, androidPurchaseToken,
                          androidPurchaseData, androidDataSignature, androidSkuDetails,androidCampaignId);
              receipt.RestoreType = reader.ReadInt();
              UnityEngine.Debug.Log(string.Format("IAP LoadReceipt {0}, {1}, {2}", i, orderNo, productID));

              receiptTree.Add(receipt.OrderNo, receipt);
          }
          reader.End();
        }
    }
    #endregion

    #region LogicHandler
    class LogicHandler : IPurchase
    {
      string tablePath;
      
      public LogicHandler()
      {
        
      }

      #region interface
      public void Initialize()
      {
        Debug.Log("IAP 2 try Initialize ");
        if (Static.Instance.Market.storeListener.Initialized)
        {
          Debug.Log("IAP 2 already Initialized ");
          return;
        }

        Static.Instance.Market.storeListener.InitializedCallback = OnInitializeFinished;
        Static.Instance.Market.storeListener.PurchaseCallback = OnStoreFinished;
        Debug.Log("IAP 2 try initialize. table count : " +Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Tree.Count);
        
        List<string> productList = new List<string>();
        foreach (KeyValuePair<uint, Purchase> purchasePair in Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Tree)
        {
          Purchase productData = purchasePair.Value;

          productList.Add(productData.Code);
        }
        Static.Instance.Market.storeListener.Initialize(productList);
      }

      public bool IsInitialized()
      {
        return Static.Instance.Market.storeListener.Initialized;
      }

      public void OnApproval(long orderNo, string productCode, bool success)
      {
        NGameProcess.NStatic.NFunction.PurchasePopup.Close();
        
        if (false == success)
        {
          Debug.LogError("IAP OnApproval fail");
          ShowError("IAP_FailedToApproval");
        }
        else
        {
          Debug.Log("IAP OnApproval");

          if (Static.Instance.Market.IsPending())
          {
            ShowError("IAP_AlreadyInProgress");
          }
          else
          {
            Static.Instance.Market.storeListener.Purchase(productCode, orderNo);
          }
        }
      }
      
      public void OnPurchase(long orderNo, bool success)
      {
        NGameProcess.NStatic.NFunction.PurchasePopup.Close();
        
        if (false == success)
        {
          Receipt receipt = Static.Instance.Market.component.VerifyFailReceipt(orderNo);
          if(null != receipt && 0 != receipt.RestoreType)
            ShowError("IAP_RestoreFailed");
          else
          {
            if(null != receipt)
              receipt.RestoreType = 1;
            
            ShowError("IAP_ValidationFailed");
          }
                try { throw new System.Exception("IAP Validation Failed"); }
                catch(System.Exception exe)
                {
                  Trace.Breadcrumb("IAP Validation Failed : "+orderNo+" / "+ ((null == receipt) ? string.Empty : receipt.TransactionID));
                  Trace.Exception(exe); 
                }
          
          return;
        }
        
        Receipt recipt = Static.Instance.Market.component.RemoveReceipt(orderNo);
        if (null != recipt)
        {
          if(0 == recipt.RestoreType)
          {
            
          }
          else
            ShowError("IAP_RestoreSuccess");
          
          Static.Instance.Market.storeListener.Consume(recipt.ProductID, orderNo, recipt.TransactionID);
          
          if(true == Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.WebPackagePIDTree.ContainsKey(recipt.ProductID))
          {
            NTapjoy.TapjoyListener.SetUserTags(recipt.ProductID);
          }
        }
        
        Trace.Breadcrumb("IAP Purching validation passed : " + orderNo);
      }

      public void OnReadPurchase(string payload, bool success, uint error = 0)
      {
        Debug.Log("IAP 1 OnReadPurchase ");
        Trace.Breadcrumb("IAP OnReadPurchase: "+payload+" "+success+" "+error);
        if (error != 0)
        {
          ShowError("IAP_FailedToReadPurchase");
          return;
        }
        
        Static.Instance.Market.Initialize();
      }
      
      public void OnUpdateCash(long cash)
      {
        //update ui cristal
        if(null != NGameObject.NObject.NStatic.Static.Instance.CristalCharge &&
          null != NGameObject.NObject.NStatic.Static.Instance.CristalCharge.Control)
          NGameObject.NObject.NStatic.Static.Instance.CristalCharge.Control.CashText.SetAnimText((ulong)cash, 1.0f, EAnimType.Money);

        if(null != NGameObject.NObject.Static.Instance.Lobby)
          NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control.CashText.SetAnimText((ulong)cash, 1.0f, EAnimType.Money);
        
        NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
        if(null != field)
        {
          if(null != field.Gacha)
          {
            if(null != field.Gacha.Control)
              field.Gacha.Control.Cristal02.SetAnimText((ulong)cash, 1.0f, EAnimType.Money);
          }
        }
      }
      
      public void OnPurchaseCancel(long orderNo)
      {
        Receipt recipt = Static.Instance.Market.component.RemoveReceipt(orderNo);
        if (null != recipt)
        {
          Static.Instance.Market.storeListener.Consume(recipt.ProductID, orderNo, recipt.TransactionID);
        }
        
        Debug.Log("IAP Purchase Cancel"+orderNo);
      }
      #endregion

      #region methods
      void OnInitializeFinished(string error)
      {
        // 성공
        if(string.IsNullOrEmpty(error))
        {
            
        }
        else
        {
            ShowError(error);
        }

        NGameProcess.NStatic.NFunction.EventPackage.Update();
      }
      
      void OnStoreFinished(Receipt receipt, string error)
      {
        NGameProcess.NStatic.NFunction.PurchasePopup.Close();
        
        NGameProcess.NStatic.NFunction.EventPackage.Update();
        // 성공
        if (string.IsNullOrEmpty(error) && (null != receipt))
        {
          Static.Instance.Market.component.AddReceipt(receipt);
          
          string currencyCode = string.Empty;
          float price = 0.0f;
          
          LocalizedProduct loc = Static.Instance.Market.GetLocalProduct(receipt.ProductID);
          if(null != loc)
          {
            currencyCode = loc.CurrencyCode;
            price = loc.PriceFloat;
          }
          
          // Tapjoy
          NTapjoy.TapjoyListener.TrackPurchaseInGooglePlayStore(receipt.android.skuDetails, receipt.android.purchaseData, receipt.android.dataSignature, receipt.android.campaignId);

          // Adjust
          NTapjoy.AdjustListener.RevenueTrackEvent("ADJUST_EVENT_TOKEN", price, currencyCode);
        }
        else
        {
          ShowError(error);
        }
      }
      
      void ShowError(string code)
      {
        Trace.Breadcrumb("IAP ShowError: "+code);
        if (null != NGameObject.NObject.Static.Instance.Field)
        {
          NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(code);
        }
        if (null != NGameObject.NObject.Static.Instance.Lobby)
        {
          NGameProcess.NLobby.NFunction.NUI.SystemMessage.Notify(code);
        }
        if (null != NGameObject.NObject.Static.Instance.Title)
        {
          NGameProcess.NTitle.NFunction.SystemMessage.Notify(code);
        }
      }
      #endregion
    }
    #endregion
  }
}
