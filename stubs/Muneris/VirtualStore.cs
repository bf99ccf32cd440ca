// Stand-in for the Muneris SDK (ads, offers, billing, messaging): the virtual store; a purchase is never paid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Muneris.VirtualStore {
	public static class VirtualStore {
		// There is no store here: the purchase is answered unpaid.
		public static void Purchase(string packageId) {
			Debug.Log("[Muneris] VirtualStore.Purchase " + packageId);
			ProductPackage productPackage = new ProductPackage { PackageId = packageId };
			VirtualStoreException exception = new VirtualStoreException("package " + packageId + " not paid: no store here");
			Muneris.Answer<IPurchaseStatusCallback>(c => c.OnProductPackagePurchase(productPackage, exception));
		}
	}

	public class Product {
		public string ProductId { get; set; }
	}

	public class ProductPackage {
		public string PackageId { get; set; }
		public List<ProductPackageBundle> ProductPackageBundles { get; set; } = new List<ProductPackageBundle>();

		public override string ToString() {
			return "ProductPackage " + PackageId;
		}
	}

	// A quantity of one product in a package.
	public class ProductPackageBundle {
		public Product Product { get; set; }
		public int Quantity { get; set; }
	}

	// A message that grants products.
	public class ProductMessage : TextMessage {
		public List<ProductPackageBundle> ProductPackageBundles { get; set; } = new List<ProductPackageBundle>();
	}

	public class VirtualStoreException : Exception {
		public VirtualStoreException(string message) : base(message) {
		}
	}

	public class VirtualStorePurchaseCancelledException : VirtualStoreException {
		public VirtualStorePurchaseCancelledException(string message) : base(message) {
		}
	}

	public interface IVirtualStoreCallback {
		void OnProductsQuery(List<Product> products, VirtualStoreException exception);
		void OnProductPackagesQuery(List<ProductPackage> productPackages, VirtualStoreException exception);
	}

	public interface IProductMessageCallback {
		void OnProductMessageReceive(ProductMessage productMessage);
	}

	public interface IPurchaseStatusCallback {
		void OnProductPackagePurchase(ProductPackage productPackage, VirtualStoreException exception);
		void OnProductPackageDefer(ProductPackage productPackage, VirtualStoreException exception);
		void OnProductPackageRestore(List<ProductPackage> productPackages, VirtualStoreException exception);
		void OnProductPurchaseComplete(ProductPackage productPackage);
		void OnProductPurchaseFail(ProductPackage productPackage, VirtualStoreException e);
		void OnProductPurchaseCancel(ProductPackage productPackage);
		void OnProductRestoreComplete(ArrayList productPackages);
		void OnProductRestoreFail(VirtualStoreException e);
	}
}
