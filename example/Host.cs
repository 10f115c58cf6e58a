// Plays Unity's part for the game's scripts: builds the four scenes in code, runs the frame loop at a
// fixed delta time and reads the player's input as lines on standard input.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Host
{
	/// <summary>
	/// The paddles and borders of the scene, whose boxes turn the ball back.
	/// </summary>
	public List<GameObject> walls = new List<GameObject>();

	public static void Main()
	{
		Host host = new Host();
		host.Load(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			int frames = int.TryParse(rest, out int count) ? count : 1;
			switch (words[0])
			{
				case "type": GUI.typed = rest; host.Frame(); break;
				case "click": GUI.clicked = rest; host.Frame(); break;
				case "key": Input.keyDown = Enum.Parse<KeyCode>(rest); host.Frame(); break;
				case "up": case "down":
					Input.vertical = words[0] == "up" ? 1 : -1;
					host.Frames(frames);
					break;
				case "wait": host.Frames(frames); break;
				case "show": host.Show(); break;
				default: Console.WriteLine("unknown input: " + line); break;
			}
		}
		host.Show();
	}

	public virtual void Show()
	{
		Console.WriteLine("screen " + Application.loadedLevel + ": " + string.Join(" | ", GUI.shown));
	}

	/// <summary>
	/// Puts up scene n: 0 the start screen, 1 and 3 the game and its harder level, 2 game over.
	/// Awake and then Start run once for each of its objects.
	/// </summary>
	public virtual void Load(int level)
	{
		GameObject.scene.Clear();
		GUI.shown.Clear();
		walls.Clear();
		Application.loadedLevel = level;
		Time.deltaTime = 0.02f;
		if (level == 0)
			new GameObject().AddComponent<playerClass>();
		else if (level == 2)
			new GameObject().AddComponent<dbController>();
		else
		{
			GameObject camera = new GameObject { tag = "MainCamera" };
			camera.transform.position = new Vector3(0, 0, -10);
			camera.AddComponent<Camera>();
			Material[] materials = { new Material(), new Material(), new Material() };
			GameObject player = Box("Player", -15, 0, 1, 4);
			PlayerController playerController = player.AddComponent<PlayerController>();
			playerController.material1 = materials[0];
			playerController.material2 = materials[1];
			playerController.material3 = materials[2];
			player.AddComponent<SaveLoadController>();
			GameObject enemy = Box("Enemy", 15, 0, 1, 4);
			EnemyController enemyController = enemy.AddComponent<EnemyController>();
			enemyController.material1 = materials[0];
			enemyController.material2 = materials[1];
			enemyController.material3 = materials[2];
			GameObject ball = new GameObject { tag = "Ball" };
			ball.AddComponent<BallController>();
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<Renderer>();
			enemyController.ballObject = ball;
			Box("Untagged", 0, 10.5f, 40, 1).AddComponent<BorderController>();
			Box("Untagged", 0, -10.5f, 40, 1).AddComponent<BorderController>();
		}
		foreach (string method in new[] { "Awake", "Start" })
			foreach (GameObject gameObject in GameObject.scene.ToArray())
				Call(gameObject, method);
	}

	GameObject Box(string tag, float x, float y, float width, float height)
	{
		GameObject box = new GameObject { tag = tag };
		box.transform.position = new Vector3(x, y, 0);
		box.transform.localScale = new Vector3(width, height, 1);
		walls.Add(box);
		return box;
	}

	public virtual void Frames(int count)
	{
		for (int frame = 0; frame < count; frame++)
			Frame();
		Input.vertical = 0;
	}

	/// <summary>
	/// One frame: Update, the physics, then OnGUI; the input of the frame is then let go, and a scene
	/// that LoadLevel asked for is put up.
	/// </summary>
	public virtual void Frame()
	{
		foreach (GameObject gameObject in GameObject.scene.ToArray())
			Call(gameObject, "Update");
		foreach (GameObject gameObject in GameObject.scene.ToArray())
			if (gameObject.rigidbody != null)
				Move(gameObject);
		GUI.shown.Clear();
		foreach (GameObject gameObject in GameObject.scene.ToArray())
			Call(gameObject, "OnGUI");
		GUI.clicked = null;
		GUI.typed = null;
		Input.keyDown = null;
		if (Application.levelToLoad >= 0)
		{
			int level = Application.levelToLoad;
			Application.levelToLoad = -1;
			Load(level);
		}
	}

	/// <summary>
	/// Moves the body by its velocity; where its box meets a wall's, it turns back off the wall (off a
	/// paddle by where it hits, as off a rounded face) and the wall's OnCollisionExit is called.
	/// </summary>
	void Move(GameObject body)
	{
		Rigidbody rigidbody = body.rigidbody;
		body.transform.position = body.transform.position + rigidbody.velocity * Time.deltaTime;
		foreach (GameObject wall in walls)
		{
			Vector3 apart = body.transform.position - wall.transform.position;
			float overlapX = (body.transform.localScale.x + wall.transform.localScale.x) / 2 - Math.Abs(apart.x);
			float overlapY = (body.transform.localScale.y + wall.transform.localScale.y) / 2 - Math.Abs(apart.y);
			Vector3 velocity = rigidbody.velocity;
			if (overlapX <= 0 || overlapY <= 0)
				continue;
			if (overlapX < overlapY && velocity.x * apart.x < 0)
				rigidbody.velocity = new Vector3(-velocity.x, velocity.y + apart.y * 2, velocity.z);
			else if (overlapX >= overlapY && velocity.y * apart.y < 0)
				rigidbody.velocity = new Vector3(velocity.x, -velocity.y, velocity.z);
			else
				continue;
			Call(wall, "OnCollisionExit", new Collision(body));
		}
	}

	/// <summary>
	/// Calls the method of that name on each of the object's components that declares it, as Unity
	/// does; what it throws is printed, and the frame goes on.
	/// </summary>
	void Call(GameObject gameObject, string name, params object[] arguments)
	{
		foreach (Component component in gameObject.components.ToArray())
		{
			MethodInfo method = component.GetType().GetMethod(name);
			try
			{
				method?.Invoke(component, arguments);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}
	}
}
