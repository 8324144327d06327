// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that is not rebuilt: the store knows the
// products it was given and never charges, so every purchase fails and nothing is paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IExtensionProvider { }

	public interface IPurchasingModule { }

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;

		public Product(string id)
		{
			definition = new ProductDefinition { id = id, storeSpecificId = id };
		}
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product(id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Initialization succeeds at once, inside this call; in Unity IAP, OnInitialized or
			// OnInitializeFailed comes later, from the store.
			listener.OnInitialized(new Store(listener, builder.products), new Extensions());
		}

		class Extensions : IExtensionProvider { }

		class Store : IStoreController
		{
			readonly IStoreListener listener;

			public Store(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
			}

			public ProductCollection products { get; }

			public void InitiatePurchase(Product product)
			{
				Console.WriteLine("[Store stand-in] no payment can be taken here");
				// Every purchase fails with PaymentDeclined, so ProcessPurchase is never called;
				// Unity IAP runs the store's payment flow and calls ProcessPurchase on success.
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
