/// <summary>
/// Server linker - something like DAO
/// </summary>

using System.Collections;
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.datahelpers;

public class Server : MonoBehaviour {
	private readonly string SERVER_URL = string.Empty;
	private readonly string APPLICATION_ID = "YOUR_PARSE_APPLICATION_ID";
	private readonly string API_KEY = "YOUR_PARSE_REST_API_KEY";
	/// <summary>
	/// Delay in seconds before reachability is checked again after the connection is marked lost.
	/// The same value is also quoted in the warning logged when a request fails.
	/// </summary>
	private readonly float CHECK_INTERNER_CONNECTION_EVERY = 90f;

	/// <summary>
	/// Set only while a request is in flight, so that makeRequest sends at most one request at a
	/// time.
	/// </summary>
	private bool queryInProgress = false;
	private bool hasInternetConnection = true;
	public bool HasInternetConnection {
		get { return hasInternetConnection; }
		// Assigning false schedules a reachability check. checkInternetConnection assigns the
		// result back here, so while the device is unreachable it reschedules itself every 90
		// seconds. Assigning true calls AuthorizeUser when events are queued, because
		// authorization is what uploads and clears them.
		set { 
			hasInternetConnection = value; 
			if(!hasInternetConnection) {
				// Cancelling first means repeated failures leave one pending check instead of
				// several stacked ones.
				CancelInvoke("checkInternetConnection");
				Invoke("checkInternetConnection", CHECK_INTERNER_CONNECTION_EVERY);
			}
			else if(hasInternetConnection) {
				// When nothing is stored, the "[]" default gives an empty list, so Count is 0.
				var offlineEvents = getCurrentOfflineEvents();
					
				Debug.Log("[Server] Internet connected, offlineEvents = " + offlineEvents.list.Count);
				if(offlineEvents.list.Count > 0) {
					AuthorizeUser();
				}
			}
		}
	}

	void Start() {
		
	}

	void Awake() {
		// Keeps this object across scene loads and exposes it as the shared Instance. If Awake
		// runs more than once, the last call wins.
		DontDestroyOnLoad(this);
		Instance = this;
	}

	/// <summary>
	/// Looks only at device reachability, not at the server, and routes the result through the
	/// HasInternetConnection setter.
	/// </summary>
	void checkInternetConnection() { HasInternetConnection = Application.internetReachability != NetworkReachability.NotReachable; }

	int getCurrentTimestamp() {
		// Whole seconds since the Unix epoch in UTC, truncated by the int cast; for example, 90.7
		// seconds becomes 90.
		return (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
	}

	public static Server Instance {get; private set;}

	IEnumerator makeRequest(string url, WWWForm form, Action<JSONObject> callback) {
		// While another request is running, this one waits 2 seconds, starts a fresh copy of
		// itself and ends. The retry repeats until the flag clears, so the callback still runs
		// once.
		if(queryInProgress) {
			yield return new WaitForSeconds(2f);
			StartCoroutine(makeRequest(url, form, callback));
			yield break;
		}

		var headers = form.headers;
		var rawData	= form.data;
		
		headers["X-Parse-REST-API-Key"]     = API_KEY;
		headers["X-Parse-Application-Id"]   = APPLICATION_ID;
        // The flag is raised only after the headers are ready and is cleared as soon as the
        // response arrives, on both the success and the error path.
        queryInProgress = true;

		WWW www = new WWW(SERVER_URL + url, rawData, headers);
		Debug.Log("[Server] Query url: " + SERVER_URL + url + ", data: " + Encoding.UTF8.GetString(form.data));
			
		yield return www;
		queryInProgress = false;
		Debug.Log("[Server] Response www.text: " + www.text);

		if(!string.IsNullOrEmpty(www.error)) {
			// Marking the connection lost schedules a recheck. Until that check passes, UseTip,
			// TutorialCompleted, Purchase and FreePurchase queue offline events instead of
			// sending.
			HasInternetConnection = false;
			
			// Callers recognise this empty object by its missing "result" field and treat it as a
			// failure.
			callback(new JSONObject()); //NOTE: EMPTY JSONOBJECT
			Debug.LogWarning("[Server] Error in makeRequest: '" + www.error
			              + "', checkInternetConnection will be called in " + CHECK_INTERNER_CONNECTION_EVERY + " seconds..");
		}
		else {
			callback(new JSONObject(www.text));
		}
		www.Dispose();
	}

	/// <summary>
	/// When events are queued, it authorizes first, because that uploads and clears them, and sends
	/// the request only if authorization returns no error. If authorization fails, the callback
	/// gets an empty object.
	/// </summary>
	void makeRequestWrapper(string url, WWWForm form, Action<JSONObject> callback) {
		// resetOffliveEvents deletes this key after a successful authorization, so later calls
		// skip this branch.
		if(PlayerPrefs.GetString("offline_events", string.Empty) != string.Empty) {
			AuthorizeUser((string error) => { 
				if(error == null) {
					StartCoroutine(makeRequest(url, form, callback));
				} else {
					Debug.LogWarning("[Server] Error in user authorization in makeRequestWrapper, error: " + error);
					callback(new JSONObject());
				}
			});
		} else {
			StartCoroutine(makeRequest(url, form, callback));
		}
	}

	/// <summary>
	/// Applies the state held by the server. Tip balances are cast from numbers to int (3.0 becomes
	/// 3), border timers take values in seconds, and the ad-free flag and unlocked nations are
	/// applied as well.
	/// </summary>
	void processUserObj(JSONObject dataObj) {
		ShopInventoryWrapper.SetItem("tip.element.item"	    , (int)dataObj.GetField("tip_element").n);
		ShopInventoryWrapper.SetItem("tip.group.item"	    , (int)dataObj.GetField("tip_group").n);
		ShopInventoryWrapper.SetItem("tip.combination.item"	, (int)dataObj.GetField("tip_reaction").n);
		
		GameData.Instance.EnableElementBordersOn(dataObj.GetField("border_noreaction").n, "border.noreactionnew");
		GameData.Instance.EnableElementBordersOn(dataObj.GetField("border_lastelement").n, "border.lastelementnew");
		GameData.Instance.EnableElementBordersOn(dataObj.GetField("border_duplicate").n, "border.duplicatenew");
		
		// Only a true noads value is applied, so a false value from the server never turns
		// interstitials back on here.
		if(dataObj.GetField("noads").b) {
			GameData.Instance.UpdateItemStatus("wrongacts.interstitial.disable", dataObj.GetField("noads").b);
		}

		processNationsObj(dataObj.GetField("nations"));
	}

	void processNationsObj(JSONObject nations) {
		UNLOCKABLE_NATIONS unlockableNation = UNLOCKABLE_NATIONS.None;
		// Names other than Germany and USA are ignored. The reset at the end of each pass stops an
		// unknown name from reusing the previous match.
		foreach(JSONObject obj in nations.list) {
			switch(obj.str) {
				case "Germany": unlockableNation = UNLOCKABLE_NATIONS.Germany; break;
				case "USA": unlockableNation = UNLOCKABLE_NATIONS.USA; break;
			}

			if(unlockableNation != UNLOCKABLE_NATIONS.None) {
				GameData.Instance.UpdateNationAccess(unlockableNation, NationAccess.Opened);
			}
			unlockableNation = UNLOCKABLE_NATIONS.None;
		}
	}

	string getDeviceType() {
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			return "iOS";
		
		if (Application.platform == RuntimePlatform.Android)
			return "Android";

		// The three Windows Store player architectures all report the same device_type.
		if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
			return "Windows Metro";
			
		return "Unknown";
	}

	JSONObject getCurrentOfflineEvents() {
		// Queued events are stored in PlayerPrefs as a JSON array string and parsed again on every
		// call.
		var events = PlayerPrefs.GetString("offline_events", "[]");
		JSONObject result = new JSONObject(events);
		return result;
	}

	/// <summary>
	/// Reads, appends to and rewrites the whole array, then saves at once so events survive an app
	/// exit. For example, stored [A] plus B becomes [A,B].
	/// </summary>
	void addOfflineEvents(JSONObject newEvent) {
		JSONObject tmp = getCurrentOfflineEvents();
		tmp.Add(newEvent);
		
		var eventsStr = tmp.ToString();
		PlayerPrefs.SetString("offline_events", eventsStr);
		PlayerPrefs.Save();
		Debug.Log("Add offline event: " + eventsStr);
	}

	void resetOffliveEvents() { PlayerPrefs.DeleteKey("offline_events"); }

	void saveOfflinePurchase(ShopItemModel item) {
		JSONObject offlineEvent = new JSONObject();
		offlineEvent.AddField("type", item.ItemId);
		// The item is granted locally even while offline, and the queued event tells the server
		// about it later.
		ShopInventoryWrapper.BuyItem(item);
		offlineEvent.AddField("id", GetDeviceUniqueIdentifier());
		offlineEvent.AddField("time", getCurrentTimestamp());
		addOfflineEvents(offlineEvent);
	}

	void saveOfflineUseTip(string tipId) {
		JSONObject offlineEvent = new JSONObject();
		offlineEvent.AddField("type", tipId);
		offlineEvent.AddField("id", GetDeviceUniqueIdentifier());
		offlineEvent.AddField("time", getCurrentTimestamp());
		addOfflineEvents(offlineEvent);
	}

	void saveOfflineCompleteTutorial() {
		JSONObject offlineEvent = new JSONObject();
		offlineEvent.AddField("id", GetDeviceUniqueIdentifier());
		offlineEvent.AddField("time", getCurrentTimestamp());
		offlineEvent.AddField("type", "tutorialCompleted");
		addOfflineEvents(offlineEvent);
	}

	/// <summary>
	/// AuthorizeUser overwrites this value with the deviceId that the server returns.
	/// </summary>
	public static string GetDeviceUniqueIdentifier() { return PlayerPrefs.GetString("deviceID"); }
	public static void SetDeviceUniqueIdentifier(string deviceId) { PlayerPrefs.SetString("deviceID", deviceId); PlayerPrefs.Save(); }
	
	/// <summary>
	/// Uploads local balances, border timers and queued events. When the response holds a result
	/// object, it stores the returned deviceId, clears the queue, fetches configs, applies the
	/// returned state and calls back with null. In every other case it calls back with an error
	/// string. A null callback is replaced with a no-op.
	/// </summary>
	public void AuthorizeUser(Action<string> callback = null) {
		if(callback == null) callback = str => {};
		
		// Uses the cached connection flag, not live reachability.
		if(!hasInternetConnection) { callback("No internet connection or server url is empty"); return; }
		
		Debug.Log("[Server] AuthorizeUser...");
		WWWForm form = new WWWForm();
		form.AddField("id", GetDeviceUniqueIdentifier());
		form.AddField("device_type", getDeviceType());
		form.AddField("device_model", SystemInfo.deviceModel.ToString());
		form.AddField("tip_element", ShopInventoryWrapper.GetItemBalance("tip.element.item"));
		form.AddField("tip_group", ShopInventoryWrapper.GetItemBalance("tip.group.item"));
		form.AddField("tip_reaction", ShopInventoryWrapper.GetItemBalance("tip.combination.item"));
		form.AddField("time", getCurrentTimestamp().ToString());
		form.AddField("events", WWW.EscapeURL(getCurrentOfflineEvents().ToString()) );
		// Sends "1" while the tutorial is still enabled.
		form.AddField("is_new_device", GameData.Instance.TutorialIsEnabled() ? "1" : "0");
		form.AddField("hd", "0");
		form.AddField("store", InGameStoreWrapper.GetStoreName());
		
		TimeSpan timeLeft = GameData.Instance.BordersEnabledTimeLeft("border.noreactionnew");
		form.AddField("border_noreaction", timeLeft.TotalSeconds.ToString());
		timeLeft = GameData.Instance.BordersEnabledTimeLeft("border.lastelementnew");
		form.AddField("border_lastelement", timeLeft.TotalSeconds.ToString());
		timeLeft = GameData.Instance.BordersEnabledTimeLeft("border.duplicatenew");
		form.AddField("border_duplicate", timeLeft.TotalSeconds.ToString());

		StartCoroutine(makeRequest("/authorize", form, (JSONObject dataObj) => {
			// A missing result and a boolean result both count as failure; only an object result
			// is accepted.
			if(!dataObj.HasField("result") || dataObj.GetField("result").IsBool) { callback("Result field is false"); return; }
			
			var resultField = dataObj.GetField("result");
			var deviceId 	= resultField.GetField("deviceId").str;
			SetDeviceUniqueIdentifier(deviceId);
			// The queue is cleared only after the server accepts it, so a failed authorization
			// keeps the events for the next attempt.
			resetOffliveEvents();
			// GetConfigs runs after the reset, so makeRequestWrapper sends it directly instead of
			// authorizing again.
			GetConfigs();
			processUserObj(dataObj.GetField("result"));
			
			callback(null);
		}));
	}

	public void UseTip(string eventType, Action<string> callback) {
		// When offline, or when the server does not return a result object, the tip use is queued
		// and the callback gets an error.
		if(!hasInternetConnection) { saveOfflineUseTip(eventType); callback("No internet connection or server url is empty"); return; }
		
		WWWForm form = new WWWForm();
		form.AddField("id", GetDeviceUniqueIdentifier());
		form.AddField("type", eventType);
		form.AddField("time", getCurrentTimestamp());

		makeRequestWrapper("/event", form, (JSONObject dataObj) => {
			if(!dataObj.HasField("result") || dataObj.GetField("result").IsBool) { 
				saveOfflineUseTip(eventType);
				callback("Result field is false"); return;
			}

			processUserObj(dataObj.GetField("result"));
			callback(null);
		});
	}

	public void TutorialCompleted(Action<string> callback) {
		// Works the same way as UseTip, with a fixed event type.
		if(!hasInternetConnection) { saveOfflineCompleteTutorial(); callback("No internet connection or server url is empty"); return; }
		
		WWWForm form = new WWWForm();
		form.AddField("id", GetDeviceUniqueIdentifier());
		form.AddField("time", getCurrentTimestamp());
		form.AddField("type", "tutorialCompleted");
		makeRequestWrapper("/event", form, (JSONObject dataObj) => {
			if(!dataObj.HasField("result") || dataObj.GetField("result").IsBool) {
				saveOfflineCompleteTutorial();
				callback("Result field is false");
				return;
			}
			
			processUserObj(dataObj.GetField("result"));
			callback(null);
		});
	}

	/// <summary>
	/// Reads only WrongActsForAdvert. Parse exceptions are logged and swallowed, so a malformed
	/// config leaves the previous value in place.
	/// </summary>
	public void GetConfigs() {
		Debug.Log("Server configs...");
		WWWForm form = new WWWForm();
		form.AddField("id", GetDeviceUniqueIdentifier());

		string url = "/configuration";
		makeRequestWrapper(url, form, (JSONObject dataObj) => {
			if(dataObj.HasField("result")) {
                try {
                    Debug.Log(dataObj.GetField("result"));
				    TutorialController.WRONG_ACTS_FOR_ADVERT = (int)dataObj.GetField("result").GetField("WrongActsForAdvert").n;
                }
                catch (Exception e){
                    Debug.LogException(e);
                }
			}
			
		});
	}

	/// <summary>
	/// Only logs the server's answer and leaves local data unchanged.
	/// </summary>
	public void ResetUserData() {
		Debug.Log("Reset user data...");
		WWWForm form = new WWWForm();
		form.AddField("id", GetDeviceUniqueIdentifier());

		string url = "/reset_device";
		makeRequestWrapper(url, form, (JSONObject dataObj) => {
			if(dataObj.HasField("result")) {
				Debug.Log("Reset user data: " + dataObj.GetField("result").b);
			}
		});
	}

	/// <summary>
	/// Has no callback. When offline, or when the server returns no result object,
	/// saveOfflinePurchase queues the purchase and also grants the item locally.
	/// </summary>
	public void FreePurchase(ShopItemModel item) {
		Debug.Log("Server purchase..");

		if(!hasInternetConnection) {
			saveOfflinePurchase(item);
			return;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("id", GetDeviceUniqueIdentifier());
		form.AddField("product_id", item.ItemId);
		form.AddField("amount", item.Count);

		string url = "/free_purchase";
		makeRequestWrapper(url, form, (JSONObject dataObj) => {
			if(!dataObj.HasField("result") || dataObj.GetField("result").IsBool) { 
				saveOfflinePurchase(item);
				Debug.Log("Result field is false"); 
				return; 
			}

			processUserObj(dataObj.GetField("result"));
		});
	}

	public void Purchase(ShopItemModel item, Dictionary<string, string> extra, Action<string> callback) {
		Debug.Log("Server purchase..");
		
		if(!hasInternetConnection) {
			saveOfflinePurchase(item);
			callback("No internet connection or server url is empty");
			return;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("id", GetDeviceUniqueIdentifier());
		form.AddField("product_id", item.ItemId);
		
		string url = null;
		// The editor check comes first, so editor runs always use the test endpoint. The extra
		// dictionary must hold the keys for the current platform, or its indexer throws
		// KeyNotFoundException.
		if(Application.isEditor) {
			url = "/test_validate";
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			url = "/ios_validate";
			form.AddField("receipt", extra["receiptData"]);
			form.AddField("time", getCurrentTimestamp());
		}
		else if (Application.platform == RuntimePlatform.Android) {
			url = "/android_validate";
			form.AddField("original_json", extra["originalJson"]);
			form.AddField("signature", extra["signature"]);
		}
		else if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86) {
			url = "/wp_validate";
			form.AddField("receipt", extra["receipt"]);
		}

		// On an unsupported platform nothing is sent, queued or granted.
		if(url == null) {
			callback("Unknown platform for validate receipt: " + Application.platform);
			return;
		}

		makeRequestWrapper(url, form, (JSONObject dataObj) => {
			// A missing result, which includes a transport error, queues the purchase and grants
			// the item locally.
			if(!dataObj.HasField("result")) { 
				saveOfflinePurchase(item);
				callback("Result field is false"); 
				return; 
			}
			// A boolean result only reports an error; nothing is queued or granted.
			if(dataObj.GetField("result").IsBool) {
				callback("Result field is false");
				return;
			}
			processUserObj(dataObj.GetField("result"));
			callback(null);
		});
	}
}
