// Stand-in for the EtceteraAndroid plug-in's gallery (the device's photo gallery): prints each saved image.
using System;

public static class EtceteraAndroid {
	public static void saveImageToGallery(string path, string title) => Console.WriteLine("Gallery " + title + " " + path);
}
