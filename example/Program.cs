using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game as Unity's first scene would: the data folder, the app_root object with the
/// components Screen.InitApp lists, then the player loop fed by standard input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string root = Path.GetDirectoryName(Path.GetFullPath(typeof(Program).Assembly.Location));
		Boot(args.Length > 0 ? args[0] : FindExample(root));
		Host.Run(System.Console.In);
	}

	/// <summary>
	/// Builds app_root over the data folder `folder`/Data (app.ini, splash.ini and localization.xml
	/// sit in `folder`); the game starts with the next frame.
	/// </summary>
	public static GameObject Boot(string folder)
	{
		Application.dataPath = Path.Combine(folder, "Data");

		// Mono's emulated registry lacks the key that Windows always has and App.Awake opens.
		Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").Close();
		// Windows always has a pictures folder, where F11 and the extras save pictures.
		Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures));

		// As in the first scene, every component stands before the Awake calls (App.Init sets the window
		// mode through the camera).
		GameObject go = new GameObject("app_root");
		go.SetActive(false);
		go.AddComponent<Console>();
		go.AddComponent<DebugInformer>();
		go.AddComponent<AudioSystem>();
		go.AddComponent<App>();
		Camera gameCamera = go.AddComponent<Camera>();
		gameCamera.orthographic = true;
		gameCamera.orthographicSize = App.ScreenHeight / 2;
		gameCamera.transform.position = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, -10000);
		gameCamera.far = 11000;
		gameCamera.clearFlags = CameraClearFlags.SolidColor;
		gameCamera.backgroundColor = Color.black;
		gameCamera.cullingMask = 267354111; // layers 0-27 except 15 and 20
		go.AddComponent<AudioListener>();
		go.AddComponent<PostEffectsSystem>();
		go.SetActive(true);
		return go;
	}

	static string FindExample(string dir)
	{
		while (dir != null && !File.Exists(Path.Combine(dir, "example", "app.ini")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return Path.Combine(dir ?? ".", "example");
	}
}
