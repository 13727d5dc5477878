/*
 * Sets up the MetapsPluginAndroid offer wall in Awake, using applicationId in production mode, and
 * subscribes to its callbacks. Earned points are added through GameManager.addItem as item 0, and
 * OnDisable removes both subscriptions. showOfferWall launches the wall only after initialization
 * has finished, running the install report first.
 */
using UnityEngine;

public class Metaps : MonoBehaviour {
	
	public string applicationId;
	public string applicationKey;
	
	private string endUserId;
	
	public string clientId = "YOUR_CLIENT_ID";
	
	void Awake()
	{
		// Attaches this thread to the Java VM before the plugin's JNI calls.
		AndroidJNI.AttachCurrentThread();
		
		Debug.Log("initialization");
		MetapsPluginAndroid.Initialize(applicationId, true, MetapsPluginAndroid.SdkModeProduction());
		
		MetapsPluginAndroid.retrievePoints += MetapsRetrivePoints;
		MetapsPluginAndroid.finalizeOfferOnError += MetapsFinalizeOfferOnError;
	}
	
	private void showOfferWall()
	{
		if (MetapsPluginAndroid.IsInitializationFinished()) {
			ConfirmMetaps();
			MetapsPluginAndroid.LaunchOfferWall(null, null);
		}
	}
	
	void ConfirmMetaps(){
		MetapsPluginAndroid.RunInstallReport();
	}
	
	//獲得したポイントを返して加算
	public void MetapsRetrivePoints(int points, MetapsPluginAndroid.Offer offer)
	{
		SingletonMonoBehaviourFast<GameManager>.Instance.addItem(0, points);
	}
	
	//メタップスの結果を通知するリスナーを解除
	void OnDisable()
	{
		MetapsPluginAndroid.retrievePoints -= MetapsRetrivePoints;
		MetapsPluginAndroid.finalizeOfferOnError -= MetapsFinalizeOfferOnError;
	}
	
	public void MetapsFinalizeOfferOnError(MetapsPluginAndroid.Offer offer)
	{
	}
}
