/*
 * Builds a running game scene without the engine's loader. The constructor makes the controller,
 * camera, character, generator, environment and counter, fills the screens and popups with UI
 * nodes through Fill and Ui, makes prefab pools, and turns each level line into a generator
 * LineNode. Most top-level objects are made inactive, and only a fixed list is switched on before
 * the player loop runs for Time.deltaTime. Named nodes and the controller go into the objects map,
 * where Command finds buttons to click and the owners of methods to call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using QuaroRio;
using QuaroRio.Application;
using QuaroRio.Application.Entities;
using QuaroRio.Application.Level;
using QuaroRio.Application.Misc;
using QuaroRio.Entities;
using UnityEngine;
using Environment = QuaroRio.Application.Entities.Environment;

/// <summary>
/// Does the engine's part: builds the scene as the engine would load it, with its inspector
/// values, then carries out typed commands and tells the game's status.
/// </summary>
public class Scene
{
    public readonly Controller controller;
    /// <summary>
    /// Keys are dotted field paths from Fill, such as more.buttons.close, plus controller; Status
    /// lists only keys without a dot.
    /// </summary>
    public readonly Dictionary<string, object> objects = new Dictionary<string, object>();
    /// <summary>
    /// There is one pool per prefab name; when pools share a prefab, the first one made keeps the
    /// name because Pools uses TryAdd.
    /// </summary>
    public readonly Dictionary<string, Pool> pools = new Dictionary<string, Pool>();
    private readonly List<Text> texts = new List<Text>();

    public Scene(IEnumerable<string> level)
    {
        PlayerLoop.Unload();
        controller = Make("controller").AddComponent<Controller>();
        objects["controller"] = controller;

        GameObject camera = Make("camera");
        camera.transform.position = new Vector3(0, 3, -4);
        camera.AddComponent<Rigidbody>();
        camera.AddComponent<Camera>();
        controller.cameras.main = camera.AddComponent<MainCamera>();
        controller.cameras.main.floor = Make("floor").AddComponent<Node>();

        Character character = Make("character").AddComponent<Character>();
        character.tag = "CHARACTER";
        character.transform.position = new Vector3(0, 0.35f, 0);
        character.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        character.gameObject.AddComponent<Rigidbody>();
        character.gameObject.AddComponent<MeshRenderer>();
        character.collider = character.gameObject.AddComponent<Collider>();
        character.content = Make("content").AddComponent<Node>();
        character.fracturedObject = Make("fracture").AddComponent<FracturedObject>();
        character.audio.crack = Audio(character.gameObject, "crack");
        controller.character = character;

        Generator generator = Make("generator").AddComponent<Generator>();
        generator.song = Audio(generator.gameObject, "Beat of the Run");
        generator.components.plate = Make("plate").AddComponent<Plate>();
        generator.components.plate.finishLine = Make("finish", generator.components.plate.transform, true).AddComponent<Node>();
        generator.components.plate.finishLine.tag = "FINISH";
        generator.components.plate.finishLine.gameObject.AddComponent<Collider>().isTrigger = true;
        controller.generator = generator;

        Environment environment = Make("environment").AddComponent<Environment>();
        environment.background = Make("background", environment.transform, true).AddComponent<Node>();
        environment.background.gameObject.AddComponent<SpriteRenderer>();
        environment.colorSkin = new Environment.ColorSkin { ball = "#FFFFFF".ToColor(), enemy = "#FF3030".ToColor() };
        controller.environment = environment;

        controller.counter = Make("counter").AddComponent<Counter>();
        controller.counter.displayLevelProgress = (DisplayLevelProgress)Ui(typeof(DisplayLevelProgress), "counter.displayLevelProgress", controller.counter.transform, false);

        // Screens is a struct, so boxing it gives Fill one object whose fields reflection can set,
        // and the result is unboxed back; filling controller.screens in place would only change a
        // temporary copy.
        object screens = controller.screens;
        Fill(controller, screens, null);
        controller.screens = (Controller.Screens)screens;
        controller.screens.more.buttons.close.SetInteractions(false);
        object popups = controller.popups;
        Fill(controller, popups, null);
        controller.popups = (Controller.Popups)popups;

        GameObject decoration = Obstacle<Decoration>("decoration");
        GameObject group = Make("group");
        group.AddComponent<DecorationGroup>().beatActionType = BeatActionType.ROTATION;
        // Places eight slots 45 degrees apart on a circle of radius 1.5; slot 2, for example,
        // lands at about (0, 1.5, 0).
        for (int i = 0; i < 8; i++)
        {
            GameObject slot = Make("slot" + i, group.transform, true);
            slot.transform.localPosition = new Vector3((float)System.Math.Cos(i * System.Math.PI / 4) * 1.5f, (float)System.Math.Sin(i * System.Math.PI / 4) * 1.5f, 0);
            slot.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        GameObject coin = Make("coin");
        coin.AddComponent<Coin>();
        coin.AddComponent<MeshRenderer>();
        GameObject floor = Make("floor");
        floor.AddComponent<Floor>();
        floor.AddComponent<MeshRenderer>();
        floor.transform.localScale = new Vector3(6, 0.1f, 20);

        // These pools are made before the skin below, so the pools entry named decoration is the
        // first of these nine, and the later call adds only motion to the map.
        Controller.Decorations shapes = Pools(Enumerable.Repeat(decoration, 9).ToArray());
        controller.elements.decorationSkin = new[]
        {
            new Controller.Skin
            {
                decorationGroups = new[] { Pools(decoration, Obstacle<DecorationMotion>("motion")), Pools(group), shapes, Pools(coin, floor) }
            }
        };

        foreach (string line in level)
        {
            // A level line reads KIND X Y Z and then optional FIELD=VALUE words; coin 0 0.5 12
            // takes the coin pool at (0, 0.5, 12), and a line with fewer than four words throws.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Vector3 position = (Vector3)Parse(typeof(Vector3), words[1] + "," + words[2] + "," + words[3]);
            // The finish line moves the plate, and the finish line parented to it, instead of
            // adding a node.
            if (words[0] == "finish")
            {
                generator.components.plate.transform.position = position;
                continue;
            }
            // An unknown KIND throws KeyNotFoundException from the pools map.
            LineNode node = new LineNode { pool = pools[words[0]], position = position };
            foreach (string[] pair in words.Skip(4).Select(word => word.Split('=')))
            {
                // A word without = or one naming no public LineNode field throws.
                FieldInfo field = typeof(LineNode).GetField(pair[0]);
                field.SetValue(node, Parse(field.FieldType, pair[1]));
            }
            generator.lines.Add(node);
        }

        // Only these objects are switched on; prefabs and screen parts keep the state Make gave
        // them.
        foreach (Component part in new Component[] { controller, camera.transform, character, character.content, generator, generator.components.plate, environment, controller.counter, controller.cameras.main.floor })
        {
            part.gameObject.SetActive(true);
        }
        PlayerLoop.Run(Time.deltaTime);
    }

    /// <summary>
    /// Objects are inactive unless asked; SetParent with false keeps the local transform, so a
    /// localPosition set later is relative to the parent.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, bool active = false)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        o.transform.SetParent(parent, false);
        return o;
    }

    private static AudioSource Audio(GameObject on, string clip)
    {
        AudioSource source = on.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    // A prefab asset: inactive, with its collider on a child Node.
    private static GameObject Obstacle<T>(string name) where T : Decoration
    {
        GameObject o = Make(name);
        o.AddComponent<T>();
        o.AddComponent<Rigidbody>();
        GameObject part = Make(name + ".part", o.transform, true);
        part.AddComponent<Node>();
        part.AddComponent<Collider>();
        part.AddComponent<MeshRenderer>();
        return o;
    }

    private Controller.Decorations Pools(params GameObject[] prefabs)
    {
        Controller.Decorations group = new Controller.Decorations { decorations = new List<Pool>() };
        foreach (GameObject prefab in prefabs)
        {
            // Each pool is an active child of the controller; its prefab goes into Pool's private
            // reference field by reflection.
            Pool pool = Make("pool." + prefab.name, controller.transform, true).AddComponent<Pool>();
            typeof(Pool).GetField("reference", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pool, prefab);
            group.decorations.Add(pool);
            pools.TryAdd(prefab.name, pool);
        }
        return group;
    }

    // A UI node: a screen's parts start inactive and not created, as if destroyed; the parts of
    // those parts are shown with them.
    private Node Ui(Type type, string name, Transform parent, bool active)
    {
        GameObject o = Make(name, parent, active);
        Node node = (Node)o.AddComponent(type);
        // Texts get a TextMesh and are recorded for Status; any other node gets a SpriteRenderer.
        if (node is Text text)
        {
            o.AddComponent<TextMesh>();
            texts.Add(text);
        }
        else
        {
            o.AddComponent<SpriteRenderer>();
        }
        if (node is Entity entity)
        {
            entity.controller = controller;
        }
        objects[name] = node;
        // The node is filled after being registered, so its parts are named under its path, as in
        // more, then more.buttons.close.
        Fill(node, node, name);
        return node;
    }

    private void Fill(Node owner, object holder, string path)
    {
        foreach (FieldInfo field in holder.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            string name = path == null ? field.Name : path + "." + field.Name;
            if (typeof(Node).IsAssignableFrom(field.FieldType))
            {
                // The test is on the owner, not the holder: a button inside a screen's Buttons
                // struct has the screen as owner and so starts inactive.
                Node node = Ui(field.FieldType, name, owner.transform, !(owner is Controller || owner is QuaroRio.Application.Screen));
                // A field named close binds to the owner's public parameterless OnClose; for a
                // button in a screen's struct, that owner is the screen.
                MethodInfo handler = owner.GetType().GetMethod("On" + char.ToUpper(field.Name[0]) + field.Name.Substring(1), Type.EmptyTypes);
                if (node is Button button && handler != null)
                {
                    button.handler = () => handler.Invoke(owner, null);
                }
                field.SetValue(holder, node);
            }
            else if (field.FieldType.IsNested && field.FieldType.IsValueType && !field.FieldType.IsEnum)
            {
                object inner = field.GetValue(holder);
                Fill(owner, inner, name);
                field.SetValue(holder, inner);
            }
        }
    }

    private static object Parse(Type type, string text)
    {
        if (type == typeof(Vector3))
        {
            float[] v = text.Split(',').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        // Enums parse by member name; anything else uses Convert.ChangeType, turning 3 into an int
        // for an int field.
        return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// wait SECONDS runs the player loop; tap NAME.METHOD [ARG] does what a tap on that bound
    /// button does, or calls the method. Returns the status after it.
    /// </summary>
    public string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait")
        {
            PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words[0] == "tap" && objects.TryGetValue(words[1], out object target) && target is Button button)
        {
            button.Click();
        }
        else if (words[0] == "tap")
        {
            // Splits at the last dot, so tap controller.ChangeState NONE calls ChangeState on
            // controller with the enum member NONE; a name without a dot throws.
            int dot = words[1].LastIndexOf('.');
            object owner = objects[words[1].Substring(0, dot)];
            // The first public method with that name wins, so among overloads the choice follows
            // reflection order; no match throws InvalidOperationException.
            MethodInfo method = owner.GetType().GetMethods().First(m => m.Name == words[1].Substring(dot + 1));
            // Only the first parameter gets the typed argument; the rest get Type.Missing, which
            // Invoke turns into the defaults of optional parameters and rejects for required ones.
            object[] args = method.GetParameters().Select((p, i) => i == 0 && words.Length > 2 ? Parse(p.ParameterType, words[2]) : Type.Missing).ToArray();
            method.Invoke(owner, args);
        }
        return Status();
    }

    public string Status()
    {
        // Keeps top-level names only, excluding the controller, whose node reports create as set.
        IEnumerable<string> shown = objects.Where(o => !o.Key.Contains('.') && o.Value is Node node && node != controller && node.states.create).Select(o => o.Key);
        // A text counts when it is active in the hierarchy, has a positive x scale and non-empty
        // text, and it prints as name="text".
        IEnumerable<string> words = texts.Where(t => t.gameObject.activeInHierarchy && t.GetScaleX() > 0 && t.GetComponent<TextMesh>().text != "").Select(t => t.gameObject.name + "=\"" + t.GetComponent<TextMesh>().text + "\"");
        // Uses invariant culture and two decimals: a camera at z -4 prints camera=-4.00.
        return string.Format(CultureInfo.InvariantCulture, "{0} p={1} screens=[{2}] texts=[{3}] camera={4:0.00} ball={5:0.00}",
            controller.state, controller.p, string.Join(",", shown), string.Join(",", words),
            Node_Position.GetPositionZ(controller.cameras.main), Node_Position.GetPositionZ(controller.character));
    }
}
