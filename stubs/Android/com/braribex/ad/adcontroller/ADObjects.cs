// Stand-in for the Java ad service's answer objects (fetch response, ad, image, video, campaign, 3D model, extra
// event/asset, animation), read from one ad entry of the inventory file; only the getters the C# calls.
using System.Collections.Generic;
using System.Text.Json;
using com.braribex.ad.common;

namespace com.braribex.ad.adcontroller
{
	public class ADFetcherResponse
	{
		readonly int id;
		readonly EnumValue error;
		readonly List<AD> ads;

		internal ADFetcherResponse(int id, EnumValue error, List<AD> ads)
		{
			this.id = id;
			this.error = error;
			this.ads = ads;
		}

		public int getID() { return id; }
		public EnumValue getError() { return error; }
		public int getADCount() { return ads.Count; }
		public AD getAD(int index) { return ads[index]; }
	}

	public class AD
	{
		readonly JsonElement entry;
		readonly ADImage icon, image;
		readonly ADVideo video;
		readonly ADCampaign campaign;
		readonly AD3DModel model;
		readonly ADImpressionTracker impressionTracker;
		readonly ADTracker clickTracker;
		readonly VideoADTracker videoTracker;
		readonly ThreeDModelADTracker modelTracker;

		internal AD(JsonElement entry)
		{
			this.entry = entry;
			icon = ADImage.From(Inventory.Child(entry, "icon"));
			image = ADImage.From(Inventory.Child(entry, "image"));
			JsonElement v = Inventory.Child(entry, "video");
			video = v.ValueKind == JsonValueKind.Object ? new ADVideo(v) : null;
			JsonElement c = Inventory.Child(entry, "campaign");
			campaign = c.ValueKind == JsonValueKind.Object ? new ADCampaign(c) : null;
			JsonElement m = Inventory.Child(entry, "model");
			model = m.ValueKind == JsonValueKind.Object ? new AD3DModel(m) : null;
			JsonElement t = Inventory.Child(entry, "trackers");
			string name = getTitle();
			impressionTracker = new ADImpressionTracker(new ADTracker(t, "impressionStarted", name), new ADTracker(t, "impressionCompleted", name));
			clickTracker = new ADTracker(t, "click", name);
			videoTracker = new VideoADTracker(t, name);
			modelTracker = new ThreeDModelADTracker(t, name);
		}

		public string getTitle() { return Inventory.Str(entry, "title"); }
		public string getSubtitle() { return Inventory.Str(entry, "subtitle"); }
		public string getBody() { return Inventory.Str(entry, "body"); }
		public string getCTA() { return Inventory.Str(entry, "cta"); }
		public string getTargetURL() { return Inventory.Str(entry, "targetURL"); }
		public float getRating() { return Inventory.Num(entry, "rating"); }
		public EnumValue getADType() { return ADController.ADType(ADController.TypeOf(entry)); }
		public ADImage getIcon() { return icon; }
		public ADImage getImage() { return image; }
		public ADVideo getVideo() { return video; }
		public ADCampaign getCampaign() { return campaign; }
		public AD3DModel get3DModel() { return model; }
		public ADImpressionTracker getImpressionTracker() { return impressionTracker; }
		public ADTracker getClickTracker() { return clickTracker; }
		public VideoADTracker getVideoADTracker() { return videoTracker; }
		public ThreeDModelADTracker get3DModelADTracker() { return modelTracker; }

		public AD getChildAD(string key)
		{
			JsonElement child = Inventory.Child(Inventory.Child(entry, "children"), key);
			return child.ValueKind == JsonValueKind.Object ? new AD(child) : null;
		}

		public void fireImpressionStartedTracking() { impressionTracker.getStartedTracker().Fire(); }
		public void fireImpressionCompletedTracking() { impressionTracker.getCompletedTracker().Fire(); }
		public void fireClickTracking() { clickTracker.Fire(); }
		public void fireVideoStartedTracking() { videoTracker.getStartedTracker().Fire(); }
		public void fireVideoCompletedTracking() { videoTracker.getCompletedTracker().Fire(); }
		public void fireVideoPercentageTracking(int index) { videoTracker.getPercentageTracker(index).Fire(); }
		public void fireVideoActionTracking(int index) { videoTracker.getActionTracker(index).Fire(); }
		public void fireVideoDurationTracking(int index) { videoTracker.durationTrackers[index].Fire(); }
		public void fire3DModelStartedTracking() { modelTracker.getStartedTracker().Fire(); }
		public void fire3DModelCompletedTracking() { modelTracker.getCompletedTracker().Fire(); }
		public void fire3DModelSkipTracking() { modelTracker.getSkipTracker().Fire(); }
		public void fire3DModelDurationTracking() { modelTracker.getDurationTracker()?.Fire(); }
		public void fire3DModelEngagementTracking() { modelTracker.getEngagementTracker().Fire(); }
		public void fire3DModelFocusTracking() { modelTracker.getFocusTracker().Fire(); }

		public override string ToString()
		{
			return "AD(" + Inventory.Str(entry, "type") + " " + getTitle() + ")";
		}
	}

	public class ADImage
	{
		readonly JsonElement entry;

		ADImage(JsonElement entry)
		{
			this.entry = entry;
		}

		internal static ADImage From(JsonElement entry)
		{
			return entry.ValueKind == JsonValueKind.Object ? new ADImage(entry) : null;
		}

		public string getURL() { return Inventory.Url(Inventory.Str(entry, "url")); }
		public int getWidth() { return (int)Inventory.Num(entry, "width"); }
		public int getHeight() { return (int)Inventory.Num(entry, "height"); }
		public string getOnClick() { return Inventory.Str(entry, "onClick"); }
		public int getExtraEventCount() { return Inventory.List(entry, "extraEvents").Count; }
		public ADExtraEvent getExtraEvent(int index) { return new ADExtraEvent(Inventory.List(entry, "extraEvents")[index]); }
	}

	public class ADExtraEvent
	{
		readonly JsonElement entry;

		internal ADExtraEvent(JsonElement entry)
		{
			this.entry = entry;
		}

		public string getName() { return Inventory.Str(entry, "name"); }
		public string getAction() { return Inventory.Str(entry, "action"); }
	}

	public class ADVideo
	{
		readonly JsonElement entry;

		internal ADVideo(JsonElement entry)
		{
			this.entry = entry;
		}

		public string getType() { return Inventory.Str(entry, "type"); }
		public string getURL() { return Inventory.Url(Inventory.Str(entry, "url")); }
		public int getWidth() { return (int)Inventory.Num(entry, "width"); }
		public int getHeight() { return (int)Inventory.Num(entry, "height"); }
		public float getSkip() { return Inventory.Num(entry, "skip"); }
		public long getSize() { return (long)Inventory.Num(entry, "size"); }
		public float getTime() { return Inventory.Num(entry, "time"); }
		public ADImage getCover() { return ADImage.From(Inventory.Child(entry, "cover")); }
	}

	public class ADCampaign
	{
		static readonly string[] typeNames = { "STORE", "LINK", "VR" };
		readonly JsonElement entry;

		internal ADCampaign(JsonElement entry)
		{
			this.entry = entry;
		}

		public string getID() { return Inventory.Str(entry, "id"); }
		public string getAppID() { return Inventory.Str(entry, "appID"); }
		public string getDomain() { return Inventory.Str(entry, "domain"); }
		public string getURL() { return Inventory.Str(entry, "url"); }
		public bool getWO() { return Inventory.Bool(entry, "wo"); }

		public EnumValue getType()
		{
			string name = Inventory.Str(entry, "type");
			int value = System.Array.IndexOf(typeNames, name);
			return new EnumValue(value < 0 ? "UNKNOWN" : name, value);
		}
	}

	public class AD3DModel
	{
		readonly JsonElement entry;

		internal AD3DModel(JsonElement entry)
		{
			this.entry = entry;
		}

		public string getURL() { return Inventory.Url(Inventory.Str(entry, "url")); }
		public int getAnimationCount() { return Inventory.List(entry, "animations").Count; }
		public ADAnimation getAnimation(int index) { return new ADAnimation(Inventory.List(entry, "animations")[index].GetString()); }
		public string getOnClick() { return Inventory.Str(entry, "onClick"); }
		public int getExtraEventCount() { return Inventory.List(entry, "extraEvents").Count; }
		public ADExtraEvent getExtraEvent(int index) { return new ADExtraEvent(Inventory.List(entry, "extraEvents")[index]); }
		public int getExtraAssetCount() { return Inventory.List(entry, "extraAssets").Count; }
		public ADExtraAsset getExtraAsset(int index) { return new ADExtraAsset(Inventory.List(entry, "extraAssets")[index]); }
	}

	public class ADAnimation
	{
		readonly string name;

		internal ADAnimation(string name)
		{
			this.name = name;
		}

		public string getName() { return name; }
	}

	public class ADExtraAsset
	{
		readonly JsonElement entry;

		internal ADExtraAsset(JsonElement entry)
		{
			this.entry = entry;
		}

		public string getName() { return Inventory.Str(entry, "name"); }
		public string getURL() { return Inventory.Url(Inventory.Str(entry, "url")); }
	}
}
