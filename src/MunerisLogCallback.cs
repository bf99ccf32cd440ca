/*
 * Logs each call made through the SDK callback interfaces listed on the class. Each handler passes
 * three things to the private Log method: a color name, its own method from
 * MethodBase.GetCurrentMethod, and its arguments. Log maps the color name to a hex code and writes
 * a short line to Debug.Log. It then formats each argument by type, turning Hashtables into JSON,
 * and sends one color-marked block to LogController.Log. The handlers share no state. Two of them
 * do more than log: OnEvent adds the event name to the caller's args table, and
 * OnNewVersionAvailable opens the store.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Muneris;
using MiniJSON;

/// <summary>
/// Colors group the callbacks by area: yellow for store queries, push messages and crash notices;
/// brown for banner ads; white for push registration and app state; olive for text and untyped
/// messages; green for store events and purchases; red for version checks, Facebook and takeovers.
/// </summary>
public class MunerisLogCallback
: Muneris.VirtualStore.IVirtualStoreCallback
, Muneris.PushNotification.IPushNotificationCallback
, Muneris.PushNotification.IPushMessageCallback
, Muneris.IMunerisCallback
, Muneris.CrashReport.ICrashReportCallback
, Muneris.AppState.IAppStateCallback
, Muneris.VirtualStore.IProductMessageCallback
, Muneris.ITextMessageCallback, Muneris.IUntypedMessagecallback
, Muneris.AppEvent.IAppEventCallback
, Muneris.VirtualStore.IPurchaseStatusCallback
, Muneris.Facebook.IFacebookDialogCallback
, Muneris.Facebook.IFacebookApiCallback
, Muneris.Facebook.IFacebookSessionCallback
, Muneris.Takeover.ITakeoverCallback
, Muneris.BannerAd.IBannerAdCallback
, Muneris.AppVersionCheck.IAppVersionCheckCallback
{
    //VirtualStore
    public void OnProductsQuery (List<Muneris.VirtualStore.Product> products, Muneris.VirtualStore.VirtualStoreException exception)
    {
        // The product list becomes a single array argument. A null list would throw here, before
        // Log runs, while a null exception is logged as "null".
        this.Log ("yellow", MethodBase.GetCurrentMethod (), new object[] {
            products.ToArray (),
            exception
        });
    }

    public void OnProductPackagesQuery (List<Muneris.VirtualStore.ProductPackage> productPackages, Muneris.VirtualStore.VirtualStoreException exception)
    {
        this.Log ("yellow", MethodBase.GetCurrentMethod (), new object[] {
            productPackages.ToArray (),
            exception
        });
    }

    /*BannerAd*/
    public void OnBannerAdInit (Muneris.BannerAd.BannerAdEvent bannerAdEvent)
    {
        // Every banner ad callback uses brown, which Log maps to 999900.
        this.Log ("brown", MethodBase.GetCurrentMethod (), new object[] {
            bannerAdEvent
        });
    }

    public void OnBannerAdLoad (Muneris.BannerAd.BannerAdEvent bannerAdEvent, Muneris.BannerAd.BannerAdResponse bannerAdResponse)
    {
        this.Log ("brown", MethodBase.GetCurrentMethod (), new object[] {
            bannerAdEvent,
            bannerAdResponse
        });
    }

    public void OnBannerAdDismiss (Muneris.BannerAd.BannerAdEvent bannerAdEvent)
    {
        this.Log ("brown", MethodBase.GetCurrentMethod (), new object[] {
            bannerAdEvent
        });
    }

    public void OnBannerAdFail (Muneris.BannerAd.BannerAdEvent bannerAdEvent, Muneris.BannerAd.BannerAdException e)
    {
        this.Log ("brown", MethodBase.GetCurrentMethod (), new object[] {
            bannerAdEvent,
            e
        });
    }

    /*AppVersionCheck*/
    public void OnNewVersionAvailable (Muneris.AppVersionCheck.NewAppVersion newAppVersion)
    {
        // No arguments follow, so the parameters section of the log block is empty.
        this.Log ("red", MethodBase.GetCurrentMethod ());
        // Besides logging, this handler acts on the notice by sending the user to the store every
        // time it is called.
        newAppVersion.GoToAppStore ();
    }

    /*PushNotification*/
    public void OnPushMessageReceive (Muneris.PushNotification.PushMessage pushMessage)
    {
        this.Log ("yellow", MethodBase.GetCurrentMethod (), new object[] {
            pushMessage
        });
    }

    public void OnUntypedMessageReceive (Muneris.Message message)
    {
        // Text and untyped messages share olive, which maps to 99FF00.
        this.Log ("olive", MethodBase.GetCurrentMethod (), new object[] {
            message
        });
    }

    public void OnTextMessageReceive (Muneris.TextMessage textMessage)
    {
        this.Log ("olive", MethodBase.GetCurrentMethod (), new object[] {
            textMessage
        });
    }

    public void OnGooglePushRegister (string registrationId, Muneris.PushNotification.GooglePushRegistrationException e)
    {
        // With registrationId "abc" and no error, Log emits "paramType:String value:abc" and then
        // "null" on the next line.
        this.Log ("white", MethodBase.GetCurrentMethod (), new object[] {
            registrationId,
            e
        });
    }

    public void OnGooglePushUnregister (string registrationId, Muneris.PushNotification.GooglePushRegistrationException e)
    {
        this.Log ("white", MethodBase.GetCurrentMethod (), new object[] {
            registrationId,
            e
        });
    }

    public void OnApplePushRegister (string registrationId, Muneris.PushNotification.ApplePushRegistrationException e)
    {
        this.Log ("white", MethodBase.GetCurrentMethod (), new object[] {
            registrationId,
            e
        });
    }

    /*CrashReport*/
    public void OnPreviousSessionCrash ()
    {
        // Crash callbacks carry no data, so only the method name and its color reach the log.
        this.Log ("yellow", MethodBase.GetCurrentMethod ());
    }

    public void OnPreviousCrashDetect ()
    {
        this.Log ("yellow", MethodBase.GetCurrentMethod ());
    }

    /*AppState*/
    public void OnAppStateBackup (string owner, Muneris.AppState.AppStateBackupException exception)
    {
        // App state handlers log the owner string first, then the exception or conflict object.
        this.Log ("white", MethodBase.GetCurrentMethod (), new object[] {
            owner,
            exception
        });
    }

    public void OnAppStateRestore (string owner, Muneris.AppState.AppStateRestoreException exception)
    {
        this.Log ("white", MethodBase.GetCurrentMethod (), new object[] {
            owner,
            exception
        });
    }

    public void OnAppStateConflict (string owner, Muneris.AppState.AppStateConflict appStateConflict)
    {
        this.Log ("white", MethodBase.GetCurrentMethod (), new object[] {
            owner,
            appStateConflict
        });
    }

    /*Event*/
    public void OnProductMessageReceive (Muneris.VirtualStore.ProductMessage productMessage)
    {
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            productMessage
        });
    }

    public void OnEvent (string eventName, Hashtable args)
    {
        // The event name is written into the caller's own table under "(event name)" so it shows
        // up in the JSON dump, and the caller sees this entry afterwards. Hashtable.Add throws if
        // args is null or already holds that key.
        args.Add ("(event name)", eventName);
        // Because args is a Hashtable, Log serializes it with toJson instead of calling ToString.
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            args
        });
    }

    public void OnProductPackagePurchase (Muneris.VirtualStore.ProductPackage productPackage, Muneris.VirtualStore.VirtualStoreException exception)
    {
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            productPackage,
            exception
        });
    }

    public void OnProductPackageDefer (Muneris.VirtualStore.ProductPackage productPackage, Muneris.VirtualStore.VirtualStoreException exception)
    {
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            productPackage,
            exception
        });
    }

    public void OnProductPackageRestore (List<Muneris.VirtualStore.ProductPackage> productPackages, Muneris.VirtualStore.VirtualStoreException exception)
    {
        // Unlike the query handlers, this one passes the list without ToArray, so Log formats it
        // through its own ToString.
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            productPackages,
            exception
        });
    }

    public void OnProductPurchaseComplete (Muneris.VirtualStore.ProductPackage productPackage)
    {
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            productPackage
        });
    }

    public void OnProductPurchaseFail (Muneris.VirtualStore.ProductPackage productPackage, Muneris.VirtualStore.VirtualStoreException e)
    {
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            productPackage,
            e
        });
    }

    public void OnProductPurchaseCancel (Muneris.VirtualStore.ProductPackage productPackage)
    {
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            productPackage
        });
    }

    public void OnProductRestoreComplete (ArrayList productPackages)
    {
        // An ArrayList is not a Hashtable, so it is also logged through ToString.
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            productPackages
        });
    }

    public void OnProductRestoreFail (Muneris.VirtualStore.VirtualStoreException e)
    {
        this.Log ("green", MethodBase.GetCurrentMethod (), new object[] {
            e
        });
    }

    /*FaceBook*/
    public void OnFacebookLogin (Muneris.Facebook.FacebookSessionException exception)
    {
        this.Log ("red", MethodBase.GetCurrentMethod (), new object[] {
            exception
        });
    }

    public void OnFacebookLogout (Muneris.Facebook.FacebookSessionException exception)
    {
        this.Log ("red", MethodBase.GetCurrentMethod (), new object[] {
            exception
        });
    }

    public void OnFacebookDialogRespond (Hashtable response, Hashtable cargo, Muneris.Facebook.FacebookDialogException exception)
    {
        // Log serializes both Hashtables to JSON, and a null exception is logged as "null".
        this.Log ("red", MethodBase.GetCurrentMethod (), new object[] {
            response,
            cargo,
            exception
        });
    }

    public void OnFacebookApiRespond (Hashtable graphObject, Hashtable cargo, Muneris.Facebook.FacebookApiException exception)
    {
        this.Log ("red", MethodBase.GetCurrentMethod (), new object[] {
            graphObject,
            cargo,
            exception
        });
    }

    /*Takeover*/
    public void OnTakeoverRequestStart (Muneris.Takeover.TakeoverEvent takeoverEvent)
    {
        this.Log ("red", MethodBase.GetCurrentMethod (), new object[] {
            takeoverEvent
        });
    }

    public void OnTakeoverLoaded (Muneris.Takeover.TakeoverEvent takeoverEvent)
    {
        this.Log ("red", MethodBase.GetCurrentMethod (), new object[] {
            takeoverEvent
        });
    }

    public void OnTakeoverDismiss (Muneris.Takeover.TakeoverEvent takeoverEvent)
    {
        this.Log ("red", MethodBase.GetCurrentMethod (), new object[] {
            takeoverEvent
        });
    }

    public void OnTakeoverFail (Muneris.Takeover.TakeoverEvent takeoverEvent, Muneris.Takeover.TakeoverException munerisException)
    {
        // This handler logs only the exception's Message, so it needs a non-null exception. The
        // other handlers log the exception object itself, or "null".
        this.Log ("red", MethodBase.GetCurrentMethod (), new object[] {
            takeoverEvent,
            munerisException.Message
        });
    }

    public void OnTakeoveRequestEnd (Muneris.Takeover.TakeoverEvent takeoverEvent)
    {
        this.Log ("red", MethodBase.GetCurrentMethod (), new object[] {
            takeoverEvent
        });
    }

    /// <summary>
    /// Shared sink for every handler. color sets the highlight on the method name, method supplies
    /// the name, and parameters holds the callback arguments in order; it may be empty.
    /// </summary>
    private void Log (string color, MethodBase method, params object[] parameters)
    {
        // Yellow and any unrecognized name keep this default. The comparisons are case-sensitive,
        // so "Red" also yields FFFF00.
        var outColor = "FFFF00";

        if (color == "red") {
            outColor = "FF0000";
        } else if (color == "green") {
            outColor = "00FF00";
        } else if (color == "white") {
            outColor = "FFFFFF";
        } else if (color == "olive") {
            outColor = "99FF00";
        } else if (color == "brown") {
            // Example: "brown" passes the earlier branches and yields 999900, which later fills
            // the {2} slot just before the method name.
            outColor = "999900";
        }

        //for dev
        Debug.Log (string.Format ("color {0} method {1} params{2}", color, method.Name, parameters));

        //for muneris json log
        IEnumerable<string> parameterStringList
            = parameters.Select (p =>
                p == null
                ? "null"
                : string.Format ("paramType:{0} value:{1}", p.GetType ().Name, p is Hashtable ? (p as Hashtable).toJson () : p.ToString ()));

        // Builds one block in bracketed color markup: [999999] gray for the labels, outColor for
        // the method name, and [-] closing each color. The arguments are joined by newlines, for
        // example "paramType:TakeoverEvent value:…" for an object or "null" for a null entry.
        LogController.Log (string.Format ("*************" +
        "[999999]\n" +
        " [LogCallback] \n" +
        " method:[-][{2}]{0}[-][999999] \n " +
        " parameters:[-]{1}[999999] \n" +
        "[-]*************", method.Name, string.Join ("\n", parameterStringList.ToArray<string>()), outColor));
    }
}
