using System;
using System.IO;
using System.Media;
using System.Runtime.InteropServices;
using System.Threading;

namespace DorsaVia
{
	/// <summary>
	/// A wave sound held in memory, played through the platform's sound device.
	/// </summary>
	public class Sound
	{
		private static readonly Lazy<bool> hasDevice = new Lazy<bool>(FindDevice);
		private readonly byte[] wave;

		/// <summary>
		/// Copies the wave data from <paramref name="stream"/>, so the stream may be closed
		/// afterwards; a null stream gives a sound that plays nothing.
		/// </summary>
		public Sound(Stream stream)
		{
			if (stream == null)
				return;
			MemoryStream copy = new MemoryStream();
			stream.CopyTo(copy);
			wave = copy.ToArray();
		}

		/// <summary>
		/// Starts playing and returns at once; may be called again. Where no sound device
		/// exists, nothing is heard.
		/// </summary>
		public void Play()
		{
			if (wave != null)
				ThreadPool.QueueUserWorkItem(PlayNow);
		}

		private void PlayNow(object state)
		{
			try
			{
				if (!hasDevice.Value)
					return;
				using (SoundPlayer player = new SoundPlayer(new MemoryStream(wave)))
				{
					player.PlaySync();
				}
			}
			catch (Exception)
			{
				// No sound device, or no wave the device can play: stay quiet.
			}
		}

		/// <summary>
		/// True where a sound device can be played on. Mono on Unix plays through ALSA's default
		/// device, and where that does not open, its player falls back to a silent device that
		/// never finishes a sound; so the device must open here first.
		/// </summary>
		private static bool FindDevice()
		{
			if (Type.GetType("Mono.Runtime") == null || Environment.OSVersion.Platform != PlatformID.Unix)
				return true;
			try
			{
				IntPtr pcm;
				if (snd_pcm_open(out pcm, "default", SND_PCM_STREAM_PLAYBACK, SND_PCM_NONBLOCK) < 0)
					return false;
				snd_pcm_close(pcm);
				return true;
			}
			catch (Exception)
			{
				// No ALSA library.
				return false;
			}
		}

		private const int SND_PCM_STREAM_PLAYBACK = 0;
		private const int SND_PCM_NONBLOCK = 1;

		[DllImport("libasound.so.2")]
		private static extern int snd_pcm_open(out IntPtr pcm, string name, int stream, int mode);

		[DllImport("libasound.so.2")]
		private static extern int snd_pcm_close(IntPtr pcm);
	}
}
