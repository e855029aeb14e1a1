// Stand-ins for the mobile plug-ins: Facebook.Unity (sign-in and sharing), UnityEngine.Purchasing
// (billing), UnityEngine.Advertisements (rewarded video), GoogleMobileAds (banners), RateBox,
// GoogleAnalyticsV4 and UnityEngine.SocialPlatforms. None reaches a real service: each answers at
// once and logs what it would have done.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity {

	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface IShareResult : IResult {
		string PostId { get; }
	}

	public interface IGraphResult : IResult {
	}

	public interface IAppInviteResult : IResult {
	}

	public interface ILoginResult : IResult {
	}

	internal class Result : IShareResult, IGraphResult, IAppInviteResult, ILoginResult {
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string PostId { get; set; }
	}

	public enum HttpMethod {
		GET,
		POST,
		DELETE
	}

	public class AccessToken {
		public string UserId { get; private set; }
		public static AccessToken CurrentAccessToken { get; private set; }

		internal static void LogIn(string userId) {
			CurrentAccessToken = userId == null ? null : new AccessToken { UserId = userId };
		}
	}

	public static class FB {
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		/// <summary>
		/// Calls onInitComplete right away, before Init returns, and never calls onHideUnity; the
		/// Facebook SDK finishes initializing later and calls back then.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) {
			IsInitialized = true;
			onInitComplete();
		}

		/// <summary>
		/// Does nothing here, where the Facebook SDK records an app activation event.
		/// </summary>
		public static void ActivateApp() {
		}

		/// Logs in as the user id in the setting FB_USER_ID (default 1000); a blank one fails.
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			// The permissions are ignored and no login dialog is shown.
			string id = Environment.GetEnvironmentVariable("FB_USER_ID") ?? "1000";
			id = id.Trim().Length == 0 ? null : id.Trim();
			AccessToken.LogIn(id);
			Debug.Log(id == null ? "facebook login failed" : "facebook login: " + id);
			callback(new Result { Error = id == null ? "login failed" : null });
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) {
			Debug.Log("facebook share: " + contentTitle + " | " + contentDescription + " | " + contentURL);
			callback(new Result { PostId = "post-" + DateTime.UtcNow.Ticks });
		}

		/// <summary>
		/// formData is ignored and the result carries no data.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData) {
			Debug.Log("facebook api: " + method + " " + query);
			callback(new Result());
		}

		public static class Mobile {
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback) {
				Debug.Log("facebook invite: " + appLinkUrl + " | " + previewImageUrl);
				callback(new Result());
			}
		}
	}
}

namespace UnityEngine.Purchasing {

	public enum ProductType {
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum InitializationFailureReason {
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseProcessingResult {
		Complete,
		Pending
	}

	public enum PurchaseFailureReason {
		PurchasingUnavailable,
		PaymentDeclined,
		ProductUnavailable,
		Unknown
	}

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider {
	}

	public interface IPurchasingModule {
	}

	public class ProductDefinition {
		public string id;
		public string storeSpecificId;
	}

	public class ProductMetadata {
		public string localizedPriceString;
	}

	public class Product {
		public ProductDefinition definition;
		public ProductMetadata metadata;
	}

	public class ProductCollection {
		internal List<Product> all = new List<Product>();

		public Product WithID(string id) {
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule : IPurchasingModule {
		public static StandardPurchasingModule Instance() {
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder {
		internal ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) {
			return new ConfigurationBuilder();
		}

		/// Every product gets the same test price.
		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			products.all.Add(new Product {
				definition = new ProductDefinition { id = id, storeSpecificId = id },
				metadata = new ProductMetadata { localizedPriceString = "$0.99" }
			});
			return this;
		}
	}

	/// The store answers every purchase unpaid. Only tests set AnswerPaid.
	public class Store : IStoreController, IExtensionProvider {
		public static bool AnswerPaid;
		private IStoreListener listener;
		public ProductCollection products { get; private set; }

		internal Store(IStoreListener listener, ProductCollection products) {
			this.listener = listener;
			this.products = products;
		}

		/// <summary>
		/// What ProcessPurchase returns is not used, so a Pending answer leaves no purchase open,
		/// unlike Unity IAP, which keeps it until it is confirmed.
		/// </summary>
		public void InitiatePurchase(Product product) {
			Debug.Log("store: purchase " + product.definition.id + (AnswerPaid ? " paid" : " not paid"));
			if (AnswerPaid) {
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			} else {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}

	public static class UnityPurchasing {
		/// <summary>
		/// OnInitialized is called before Initialize returns, while Unity IAP calls it later once
		/// the store has answered; OnInitializeFailed is never called.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			Store store = new Store(listener, builder.products);
			listener.OnInitialized(store, store);
		}
	}
}

namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	/// Always ready; a video finishes unless a test asks for Skipped or Failed.
	public static class Advertisement {
		public static ShowResult TestResult = ShowResult.Finished;

		public static bool IsReady() {
			return true;
		}

		public static void Show(ShowOptions options) {
			Debug.Log("rewarded video: " + TestResult);
			options.resultCallback(TestResult);
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ISocialPlatform {
	}
}

namespace GoogleMobileAds.Api {

	public class AdSize {
		private string kind;
		public static readonly AdSize Banner = new AdSize { kind = "banner" };
		public static readonly AdSize SmartBanner = new AdSize { kind = "smart banner" };

		public override string ToString() {
			return kind;
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class CustomNativeEventArgs : EventArgs {
	}

	/// The position is the game's own AdPosition.
	public class BannerView {
		private string what;

		public BannerView(string adUnitId, AdSize adSize, Enum position) {
			what = adSize + " at " + position;
		}

		public void LoadAd(AdRequest request) {
			Debug.Log("banner shown: " + what);
		}

		public void Destroy() {
			Debug.Log("banner destroyed: " + what);
		}
	}

	public class InterstitialAd {
		public void Show() {
			Debug.Log("interstitial shown");
		}
	}
}

namespace PaperPlaneTools {

	public class RateBox {
		public static RateBox Instance { get; } = new RateBox();

		public void ForceShow() {
			Debug.Log("rate box shown");
		}
	}
}

public class GoogleAnalyticsV4 : MonoBehaviour {
	public static GoogleAnalyticsV4 instance;

	void Awake() {
		instance = this;
	}

	public void LogScreen(string title) {
		Debug.Log("analytics screen: " + title);
	}
}
