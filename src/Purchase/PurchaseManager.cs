/*
 * Wraps Unity IAP for two consumable products on Apple platforms. Awake registers the product IDs
 * and starts initialization, and OnInitialized stores the controller and Apple extension and fills
 * PriceStrList with localized prices. OnPurchase and RestorePurchases start coroutines that wait
 * for those two references before calling the store, so a request made during initialization is
 * held until it finishes. ProcessPurchase maps the purchased product ID back to its index and
 * reports the charge to TalkingDataManager, while OnPurchaseFailed hides the loading overlay and
 * shows a message. CheckRecipe posts a receipt to Apple's verification endpoint and reads its
 * status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using LitJson;

namespace Purchase
{
    public class PurchaseManager : MonoBehaviour, IStoreListener
    {
        public string publicKey;
        private ConfigurationBuilder builder;
        private IStoreController m_Controller;      //内购核心控制适配器
        private IAppleExtensions m_AppleExtensions;
        public List<string> products = new List<string>();
        /// <summary>
        /// These default strings are shown until OnInitialized replaces the array with one
        /// localized price per entry in products.
        /// </summary>
        public string[] PriceStrList = new string[] { "$0.99", "$2.99" };

        /// <summary>
        /// buyname and buymoney are indexed in the same order as products; for example, index 1
        /// sends the amount 18 to analytics with currency "CNY".
        /// </summary>
        string[] buyname = new string[] { "6元", "18元" };
        int[] buymoney = new int[] { 6, 18 };
        private int productIndex;
        private bool isInitFailed;
        static private PurchaseManager _instance;
        private System.Net.HttpWebRequest request;
        /// <summary>
        /// Returns the cached instance, or otherwise finds the component on the GameObject named
        /// "AppMain" and adds one if none is there; that object must exist in the scene.
        /// </summary>
        public static PurchaseManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("AppMain").GetComponent<PurchaseManager>();
                if (_instance == null)
                {
                    _instance = GameObject.Find("AppMain").AddComponent<PurchaseManager>();
                }
            }
            return _instance;
        }

        void Awake()
        {
            // Each Awake makes this component the singleton, so GetInstance returns the copy that
            // is in the scene.
            _instance = this;
            // isInited is static, so once any instance has initialized, later Awake calls skip
            // setup.
            if (!isInited)
            {
                InitPurchase();
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitPurchase()
        {
            // This add order fixes the index that OnPurchase, buyname, buymoney and PriceStrList
            // all share.
            products.Add("com.pelnotix.random.6yuan");//配置添加product的ID
            products.Add("com.pelnotix.random.18yuan");//配置添加product的ID

            //StandardPurchasingModule继承AbstractPurchasingModule继承IPurchasingModule
            StandardPurchasingModule module = StandardPurchasingModule.Instance();
            builder = ConfigurationBuilder.Instance(module);
            for (int i = 0; i < products.Count; i++)
            {
                builder.AddProduct(products[i], ProductType.Consumable);
            }
            // Initialization is asynchronous, and its result arrives through OnInitialized or
            // OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        //成功初始化
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // 保存IStoreController的引用，用于发起购买
            m_Controller = controller;
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
            // Deferred purchases, such as those waiting on Ask to Buy approval, are routed to
            // OnDeferred, which takes no action.
            m_AppleExtensions.RegisterPurchaseDeferredListener((item) => OnDeferred(item));

            isInited = true;

            // The array is resized to products.Count so that each price stays at the same index as
            // its product ID.
            PriceStrList = new string[products.Count];

            for (int i = 0; i < products.Count; i++)
            {
                PriceStrList[i] = m_Controller.products.WithID(products[i]).metadata.localizedPriceString;
            }
        }

        //苹果的“Ask to Buy” 
        private void OnDeferred(Product item)
        {
            ;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            isInitFailed = true;
            Debug.Log("IAPInitializeFailed!!!Reason：" + error);
        }

        /// <summary>
        /// 恢复购买
        /// </summary>
        public void RestorePurchases()
        {
            if (Application.platform ==RuntimePlatform.IPhonePlayer || Application.platform ==RuntimePlatform.OSXPlayer)
            {
                //判断是否已经初始化成功
                if (!isInited)
                {
                    InitPurchase();
                }
                // The coroutine is started by name so that the StopCoroutine calls can refer to it
                // by the same string.
                StartCoroutine("InitAndRestore");
            }
        }
        /// <summary>
        /// 等待初始化成功后执行恢复购买
        /// </summary>
        /// <returns></returns>
        IEnumerator InitAndRestore()
        {
            if (isInitFailed || !isInited)
            {
                StopCoroutine("InitAndRestore");
            }
            // This waits until OnInitialized has set both references, which happens only after
            // successful initialization.
            yield return new WaitUntil(() => m_Controller != null && m_AppleExtensions != null);

            // iOS平台上执行恢复购买方法（iOS独有方法、其他平台调用无效）
            m_AppleExtensions.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                if (result)
                {
                }

                StopCoroutine("InitAndRestore");
            });
        }
        public void OnPurchase(int index)
        {
            Debug.LogError("OnPurchase   " + index);
            // ProcessPurchase or OnPurchaseFailed hides the overlay again.
            WaitLoadingUI.Instance.Show();
            // On any other platform no purchase is started.
            if (Application.platform ==RuntimePlatform.IPhonePlayer || Application.platform ==RuntimePlatform.OSXPlayer)
            {
                if (!isInited)
                {
                    InitPurchase();
                }
                StartCoroutine("InitAndPurchase", index);
            }
        }
        /// <summary>
        /// 初始化成功后执行购买
        /// </summary>
        /// <returns></returns>
        IEnumerator InitAndPurchase(int index)
        {

            Debug.LogError("InitAndPurchase   " + index);
            if (isInitFailed || !isInited)
            {

                StopCoroutine("InitAndPurchase");
            }

            yield return new WaitUntil(() => m_Controller != null && m_AppleExtensions != null);
            // The analytics order ID is the device identifier with the index appended, and
            // PurchaseSuccess builds the same string so the success event matches this request.
            TalkingDataManager.GetInstance().TDOnChargeRequest(SystemInfo.deviceUniqueIdentifier+index, buyname[index], buymoney[index], "CNY", 1, "ios");
            m_Controller.InitiatePurchase(products[index]);

            StopCoroutine("InitAndPurchase");
        }
        /// <summary>
        /// 购买成功
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            WaitLoadingUI.Instance.Hide();
            // Each registered ID is compared with the purchased one, and the matching index is
            // passed to PurchaseSuccess.
            for (int i = 0; i < products.Count; i++)
            {
                if (products[i] == e.purchasedProduct.definition.id)
                {
                    PurchaseSuccess(i);
                }
            }
            // Returning Complete tells Unity IAP the transaction is finished, so the consumable is
            // not delivered again.
            return PurchaseProcessingResult.Complete;
        }

        void PurchaseSuccess(int index)
        {
            WaitLoadingUI.Instance.Hide();
            TalkingDataManager.GetInstance().TDOnChargeSuccess(SystemInfo.deviceUniqueIdentifier + index);
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            WaitLoadingUI.Instance.Hide();
            PopWordUI.Instance.Pop(Language.GetLanguage(Language.buyfail), Color.red);
        }

        IEnumerator CheckRecipe(string s)
        {
            JsonData json = new JsonData();
            // The receipt string is sent under the "receipt-data" key of the JSON body.
            json["receipt-data"] = s;

            //测试链接地址苹果收据验证地址https://sandbox.itunes.apple.com/verifyReceipt
            System.Uri urlReal = new System.Uri("https://sandbox.itunes.apple.com/verifyReceipt");

            using (UnityEngine.Networking.UnityWebRequest www = new UnityEngine.Networking.UnityWebRequest(urlReal, "POST"))
            {

                byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json.ToJson());

                www.uploadHandler = new UnityEngine.Networking.UploadHandlerRaw(postBytes);

                www.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();

                www.SetRequestHeader("Content-Type", "application/json");

                // The timeout is given in seconds.
                www.timeout = 20;

                yield return www.Send();
                if (www.isNetworkError)
                {

                }
                else
                {
                    //解析苹果沙盒返回的结果 
                    if (www.responseCode == 200)
                    {
                        JsonData jsondata = JsonMapper.ToObject(www.downloadHandler.text);
                        string status = jsondata["status"].ToString();
                        // A status of "0" counts as a valid receipt, and every other value takes
                        // the failure branch.
                        if (status == "0")
                        {
                            //商品有效,验证成功
                            Debug.LogError("验证成功的逻辑");
                        }
                        else
                        {
                            //商品无效,验证失败
                            Debug.LogError("验证失败的逻辑");
                        }

                    }
                }
            }
            StopCoroutine("CheckRecipe");
        }

        /// <summary>
        /// This flag is static, so it is shared by all instances and keeps its value across scene
        /// loads.
        /// </summary>
        private static bool isInited = false;

    }
}
