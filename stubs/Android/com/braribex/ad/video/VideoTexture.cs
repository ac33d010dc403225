// Stand-in for the Java video players com.braribex.ad.video.VideoTexture and VideoTextureMT: nothing is decoded or
// drawn. Load accepts a file:// URL of an existing file or a loopback http URL that answers; the video's length
// and size come from the inventory entry with that URL ("time" in seconds, "width", "height"; else 10 s and
// 1280x720). While playing, the position advances with the host's frames (Time.realtimeSinceStartup); at the
// end the status becomes END, or the position wraps when looping. Status numbers are those the C# reads.
using System.IO;
using System.Text.Json;
using com.braribex.ad.adcontroller;
using com.braribex.ad.common;
using UnityEngine;
using Logger = com.braribex.ad.common.Logger;

namespace com.braribex.ad.video
{
	public class VideoTexture
	{
		const int NOT_READY = 0, READY = 1, END = 2, PLAYING = 3, PAUSED = 4, STOPPED = 5, ERROR = 6;
		const int MEDIA_ERROR_UNKNOWN = 1, MEDIA_ERROR_IO = -1004;

		int status = NOT_READY;
		int error, length, width, height;
		float basePosition, baseTime;
		float volume = 1;
		bool looping;
		string url;

		public void SetUnityActivity(object activity)
		{
		}

		public bool Load(string url, int seek)
		{
			this.url = url;
			basePosition = seek;
			bool found;
			if (url != null && url.StartsWith("file://"))
			{
				found = File.Exists(url.Substring("file://".Length));
			}
			else
			{
				string reason;
				found = Loopback.Get(url, out reason) == 200;
			}
			JsonElement video = Inventory.FindVideo(url);
			length = video.ValueKind == JsonValueKind.Object && Inventory.Num(video, "time") > 0 ? (int)(Inventory.Num(video, "time") * 1000) : 10000;
			width = video.ValueKind == JsonValueKind.Object && Inventory.Num(video, "width") > 0 ? (int)Inventory.Num(video, "width") : 1280;
			height = video.ValueKind == JsonValueKind.Object && Inventory.Num(video, "height") > 0 ? (int)Inventory.Num(video, "height") : 720;
			status = found ? READY : ERROR;
			error = found ? 0 : MEDIA_ERROR_UNKNOWN;
			Logger.getInstance().i("[VideoTexture] Load(" + url + ") -> " + (found ? "ready, " + length + " ms" : "error"));
			return found;
		}

		public void UnLoad()
		{
			status = NOT_READY;
			basePosition = 0;
		}

		public void Destroy()
		{
			UnLoad();
		}

		public void Play(int seek)
		{
			if (status == NOT_READY || status == ERROR)
			{
				return;
			}
			basePosition = seek;
			baseTime = Time.realtimeSinceStartup;
			status = PLAYING;
		}

		public void Pause()
		{
			if (GetStatus() == PLAYING)
			{
				basePosition = GetCurrentPosition();
				status = PAUSED;
			}
		}

		public void RePlay()
		{
			if (GetStatus() == PAUSED)
			{
				baseTime = Time.realtimeSinceStartup;
				status = PLAYING;
			}
		}

		public void Stop()
		{
			if (status != NOT_READY && status != ERROR)
			{
				status = STOPPED;
			}
			basePosition = 0;
		}

		public void Reset()
		{
			status = NOT_READY;
			basePosition = 0;
		}

		public void SeekTo(int position)
		{
			basePosition = Mathf.Clamp(position, 0, length);
			baseTime = Time.realtimeSinceStartup;
		}

		public void SetVolume(float volume)
		{
			this.volume = volume;
		}

		public void SetLooping(bool looping)
		{
			this.looping = looping;
		}

		public void SetUnityTexture(int textureID)
		{
		}

		public void SetWindowSize()
		{
		}

		public void UpdateVideoTexture()
		{
		}

		public bool IsFrameAvailable()
		{
			int s = GetStatus();
			return s == PLAYING || s == PAUSED;
		}

		public int GetStatus()
		{
			if (status == PLAYING)
			{
				float position = basePosition + (Time.realtimeSinceStartup - baseTime) * 1000;
				if (position >= length && looping && length > 0)
				{
					basePosition = position % length;
					baseTime = Time.realtimeSinceStartup;
				}
				else if (position >= length)
				{
					basePosition = length;
					status = END;
					Logger.getInstance().i("[VideoTexture] " + url + " ended");
				}
			}
			return status;
		}

		public int GetCurrentPosition()
		{
			if (GetStatus() == PLAYING)
			{
				return (int)(basePosition + (Time.realtimeSinceStartup - baseTime) * 1000);
			}
			return (int)basePosition;
		}

		public int GetDuration() { return status == NOT_READY || status == ERROR ? -1 : length; }
		public int GetVideoWidth() { return status == NOT_READY || status == ERROR ? 0 : width; }
		public int GetVideoHeight() { return status == NOT_READY || status == ERROR ? 0 : height; }
		public int GetBufferedPercentage() { return status == NOT_READY || status == ERROR ? 0 : 100; }
		public int GetError() { return error; }
		public int GetErrorExtra() { return error == 0 ? 0 : MEDIA_ERROR_IO; }
	}

	// The multithreaded-rendering variant: the same player, with an id for GL.IssuePluginEvent.
	public class VideoTextureMT : VideoTexture
	{
		static int lastInstanceID;
		readonly int instanceID = ++lastInstanceID;

		public int GetInstanceID()
		{
			return instanceID;
		}

		public void MarkVideoTextureUpdate()
		{
		}
	}
}
