/*
 * Serializable record for one video: title, description, preview image URL and video URL.
 */
using System;

[Serializable]
public class VideoData
{
	public string Title;
	public string Description;
	public string Preview;
	public string Url;
}
