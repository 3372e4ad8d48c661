// The start: the engine's part that the stand-in leaves to the program. It builds the scenes in code,
// registers them for Application.LoadLevel and runs the stand-in's frame loop, driven by commands on
// standard input: wait S, click X Y, key NAME, resume, show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	public static void Main (string[] args) {
		// Sets the invariant culture for this thread and for new threads, so float.Parse reads
		// "0.5" and ToString("0.00") writes a dot on any machine; under a comma-decimal locale
		// every wait and click number would be misread.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		// A fixed seed replaces the stub's generator, so the same input gives the same
		// Random.Range draws on every run.
		UnityEngine.Random.seed = 1;
		// Register has already filled Loop.scenes with the scene builders; with no argument the
		// splash scene opens.
		Loop.Load(args.Length > 0 ? args[0] : "splash");
		string line;
		// Stops at end of input or once Loop.quit is set; quit is tested before reading, so no
		// line is read after the game quits.
		while (!Loop.quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			// Each command needs its exact word count, or it falls through to unknown; a number
			// that float.Parse cannot read, or a key name that is not a KeyCode member, throws and
			// ends the run; "click 640 360" is the centre of the 1280 x 720 screen.
			if (w[0] == "wait" && w.Length == 2) Loop.Run(float.Parse(w[1]));
			else if (w[0] == "click" && w.Length == 3) Loop.Click(float.Parse(w[1]), float.Parse(w[2]));
			else if (w[0] == "key" && w.Length == 2) Loop.Hold(Enum.Parse<KeyCode>(w[1]));
			else if (w[0] == "resume") Loop.Send("OnResume");
			else if (w[0] == "show") Show();
			else Console.WriteLine("unknown command: " + line);
		}
		// Printed only when the game quit, not when input simply ran out.
		if (Loop.quit) Console.WriteLine("Application quit");
	}

	/// <summary>What the screen holds: each active object under its parent, then the GUI buttons.</summary>
	public static void Show () {
		Console.WriteLine("== scene " + Loop.scene + " at " + Loop.time.ToString("0.00") + " s");
		// Starts from roots only, and children are printed by recursion; ReferenceEquals is used
		// because == treats a destroyed parent as null, which would take its still-linked child
		// for a root.
		foreach (GameObject o in Loop.objects) if (ReferenceEquals(o.transform.parent, null)) Show(o, "");
		foreach (var b in Loop.buttons) Console.WriteLine("button \"" + b.Key.Replace("\n", " ") + "\" " + b.Value);
	}

	static void Show (GameObject o, string indent) {
		// An inactive object hides its whole subtree, so prefabs, which are built inactive, never
		// appear.
		if (!o.activeSelf) return;
		string text = indent + o.name + " " + o.transform.position + " rot " + o.transform.rotation.eulerAngles;
		foreach (Component c in o.components) text += Describe(c);
		Console.WriteLine(text);
		foreach (Transform child in o.transform.children) Show(child.gameObject, indent + "  ");
	}

	static string Describe (Component c) {
		if (c is TextMesh) return " text \"" + ((TextMesh)c).text + "\"";
		if (c is Renderer) {
			var r = (Renderer)c;
			// Alpha comes from the renderer's own copy once something has read material, else from
			// the shared one; the material details always describe sharedMaterial.
			return r.enabled ? " alpha " + (r.own ? r.own : r.sharedMaterial).color.a.ToString("0.00") + Describe(r.sharedMaterial) : " renderer disabled";
		}
		if (c is Animator) return " animator " + ((Animator)c).trigger + " speed " + ((Animator)c).speed.ToString("0.00");
		if (c is Animation && ((Animation)c).playing != null) return " animation " + ((Animation)c).playing;
		if (c is AudioSource) {
			var a = (AudioSource)c;
			// Each part appears only when it applies, e.g. " sound jump pitch 1.20" or just "
			// (off)".
			return (a.played ? " sound " + a.played.name : "") + (a.pitch != 1 ? " pitch " + a.pitch.ToString("0.00") : "") + (a.enabled ? "" : " (off)");
		}
		if (c is Camera) return " camera fov " + ((Camera)c).fieldOfView.ToString("0.0");
		if (c is TubeRenderer) {
			var t = (TubeRenderer)c;
			return " tube " + t.vertices.Length + " segments from " + t.vertices[0].point + " to " + t.vertices[t.vertices.Length - 1].point + ", " + t.crossSegments + " cross" + Describe(t.material);
		}
		return "";
	}

	static string Describe (Material m) {
		// A null or destroyed material adds nothing.
		if (!m) return "";
		string text = " material " + m.name;
		foreach (var s in m.scales) text += " " + s.Key + " scale " + s.Value;
		foreach (var t in m.textures) {
			text += " " + t.Key + (t.Value.name != null ? " " + t.Value.name : "");
			var texture = t.Value as Texture2D;
			// Pixels are stored row by row at y * width + x, so Take(width) is the row y = 0: a 4
			// x 2 texture prints four alphas, while a 1 x 1 one such as tunnelBump prints only its
			// name.
			if (texture && texture.pixels.Length > 1) text += " " + texture.width + "x" + texture.height + " alpha " + string.Join(" ", texture.pixels.Take(texture.width).Select(p => p.a.ToString("0.00")));
		}
		return text;
	}
}
