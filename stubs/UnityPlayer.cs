// Stand-in for the Unity player, the host program that loads the game's scenes, wakes its scripts
// and hands them the player's input. It builds each scene from the plainest set of objects that
// the scripts look up (Scenes.cs) and takes typed input, one command a line, each followed by a
// frame:
//   tap | click <object path> | press <UI button> | drag <dx> <dy> | collide|enter|exit <a> <b>
//   key <KeyCode> | gui <caption> | wait <seconds> | show <object path> | load <scene> | quit
// Debug.Log lines print as they come. Tests give it the same commands through command().
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class UnityPlayer
{
	public static void Main(string[] args)
	{
		boot();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			if (!command(line)) break;
		}
	}

	// registers the scenes and prefabs, then loads the first scene and runs its first frame
	public static void boot()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		register();
		Application.quit = false;
		Application.LoadLevel("title");
		Engine.frame();
		Engine.frame();
	}

	// false once the game quits
	public static bool command(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return true;
		switch (word[0]) {
		case "tap":
			tap();
			break;
		case "click":
			GameObject target = GameObject.Find(word[1]);
			if (!target) {
				Console.WriteLine("no active object " + word[1]);
				break;
			}
			Input.mousePosition = new Vector3(target.transform.position.x, target.transform.position.y, 0);
			tap();
			break;
		case "press":
			press(word[1]);
			break;
		case "drag":
			drag(float.Parse(word[1]), float.Parse(word[2]));
			break;
		case "collide":
			contact(word[1], word[2], "OnCollisionEnter");
			break;
		case "enter":
			contact(word[1], word[2], "OnTriggerEnter");
			break;
		case "exit":
			contact(word[1], word[2], "OnTriggerExit", "OnCollisionExit");
			break;
		case "key":
			Input.key = Enum.Parse<KeyCode>(word[1]);
			break;
		case "gui":
			GUI.pressed = string.Join(" ", word.Skip(1));
			break;
		case "wait":
			// the last of its frames is the one that follows every command
			for (int i = (int)Math.Round(float.Parse(word[1]) / Time.deltaTime); i > 1 && !Application.quit; i--) Engine.frame();
			break;
		case "show":
			show(word[1]);
			break;
		case "load":
			Application.LoadLevel(word[1]);
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command " + word[0]);
			return true;
		}
		Engine.frame();
		return !Application.quit;
	}

	static void tap()
	{
		Input.buttonDown = true;
		Engine.frame();
		Input.buttonUp = true;
		Engine.frame();
	}

	// a UI button takes the pointer: while it is pressed, the pointer is over the UI
	static void press(string path)
	{
		GameObject g = GameObject.Find(path);
		UnityEngine.UI.Button button = g ? g.GetComponent<UnityEngine.UI.Button>() : null;
		for (Transform t = g ? g.transform : null; t != null; t = t.parent) {
			Canvas canvas = t.GetComponent<Canvas>();
			if (canvas != null && !canvas.enabled) button = null;
		}
		if (button == null) {
			Console.WriteLine("no button to press at " + path);
			return;
		}
		EventSystem.current.pointerOverUI = true;
		Engine.frame(button.onClick.Invoke);
		EventSystem.current.pointerOverUI = false;
	}

	static void drag(float dx, float dy)
	{
		Input.buttonDown = true;
		Engine.frame();
		// let go while still moving
		for (int i = 1; i <= 10; i++) {
			Input.mousePosition = Input.mousePosition + new Vector3(dx / 10, dy / 10, 0);
			Input.buttonUp = i == 10;
			Engine.frame();
		}
	}

	// collision and trigger messages to both
	static void contact(string a, string b, params string[] messages)
	{
		GameObject first = GameObject.Find(a), second = GameObject.Find(b);
		if (!first || !second) {
			Console.WriteLine("no active object " + (first ? b : a));
			return;
		}
		foreach (string message in messages) {
			bool collision = message.StartsWith("OnCollision");
			first.SendMessage(message, collision ? new Collision { gameObject = second } : second.GetComponent<Collider>());
			second.SendMessage(message, collision ? new Collision { gameObject = first } : first.GetComponent<Collider>());
		}
	}

	// active, position, angles, and its UI, renderer, audio and animation state
	static void show(string path)
	{
		GameObject g = Engine.find(path, true);
		if (!g) {
			Console.WriteLine("no object " + path);
			return;
		}
		StringBuilder text = new StringBuilder(path + ": active=" + g.activeInHierarchy + " layer=" + g.layer + " pos=" + g.transform.position + " angles=" + g.transform.eulerAngles);
		foreach (Component c in g.components.Skip(1)) {
			text.Append(" " + c.GetType().Name + (c.enabled ? "" : "(disabled)"));
			if (c is Image image) text.Append("(sprite=" + image.sprite?.name + " alpha=" + image.color.a.ToString("0.##") + ")");
			if (c is Text label) text.Append("(\"" + label.text + "\")");
			if (c is SpriteRenderer sprite) text.Append("(sprite=" + sprite.sprite?.name + ")");
			if (c is AudioSource audio) text.Append("(clip=" + audio.clip?.name + " playing=" + audio.isPlaying + " loop=" + audio.loop + " oneshot=" + audio.lastOneShot?.name + ")");
			if (c is Animation animation) text.Append("(playing=" + (animation.isPlaying ? animation.playing : "") + ")");
			if (c is Rigidbody body) text.Append("(drag=" + body.drag + ")");
		}
		Console.WriteLine(text);
	}
}
