/*
 * Unity component that measures how long its object stays validly in view and reports the total
 * when it is disabled. Start creates a VisionImpTracker, registers this component as its update
 * callback, and gives it the transform, the renderer's width and height, and a camera. FixedUpdate
 * drives the tracker each physics step. OnVisionValid opens and closes timing intervals, and
 * OnDisable closes any open one before sending the sum, keyed by object name, to the scene's
 * AssetBundleActionReporter.
 */
using UnityEngine;
using weltaRex;

namespace weltaRex {
	public class AD3DObjecsTracking : MonoBehaviour , IVisionImpTrackerUpdate {
		private VisionImpTracker myVITracker;
		private AssetBundleActionReporter myReporter;
		[SerializeField]
		private Camera MainCamera;
		private float validVisionTime_Total = 0.0f;
		/// <summary>
		/// Holds the start time of the current valid interval; 0 means no interval is open.
		/// </summary>
		private float validVisionImpTime = 0.0f;

		public void OnVisionValid( bool bValid ) {

			if (bValid)
			{
				if( validVisionImpTime == 0.0f ) {
					// first time to be valid
					validVisionImpTime = Time.realtimeSinceStartup;
					ADLogger.Instance.I("[AD3DObjecsTracking] First Time = " + validVisionImpTime );
				}
			}
			else
			{
				if( validVisionImpTime != 0.0f ) {
					// Adds the interval that just ended. For example, valid at 10.0 s and invalid
					// at 13.5 s adds 3.5 s to the total.
					validVisionTime_Total = validVisionTime_Total + 
						(Time.realtimeSinceStartup - validVisionImpTime);
				}
				validVisionImpTime = 0.0f;
			}


		}
		void Start()
		{
			myReporter = FindObjectOfType (typeof(AssetBundleActionReporter)) as AssetBundleActionReporter;
			if (myReporter == null) {
				ADLogger.Instance.W ("[AD3DObjecsTracking]"+ this.transform.name + " Reporter is not existing");
			}
			myVITracker = ScriptableObject.CreateInstance<VisionImpTracker >();
			if (myVITracker == null) {
				ADLogger.Instance.W ("[AD3DObjecsTracking]"+ this.transform.name + " Vision Imp Tracker is not existing");
				return;
			}
			myVITracker.setVITrackerUpdater(this);

			// set tracking object ( renderer)
			Renderer rendererInfo = this.gameObject.GetComponent<Renderer>(); 
			Vector2 objSize = new Vector2(rendererInfo.bounds.size.x,rendererInfo.bounds.size.y);
			myVITracker.transformChanged(this.transform ,objSize );
			myVITracker.setMainCamera(MainCamera);
		}
		void FixedUpdate() {
			if (myVITracker != null) {
				myVITracker.FixedUpdate ();
			}
		}
		void OnDisable()
		{
			OnVisionValid(false);
			if (myReporter != null) {
				myReporter.ReportVisionImpression (this.transform.name, validVisionTime_Total);
			}
		}
	}

}
