// The four scenes by build index, built in code as the editor would build them from its scene
// files. Each object is named after the script field that holds it; art is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The keys are build indices, the numbers that SceneManager.LoadScene and Engine.Begin
        // use. Each builder runs after the old scene's objects are dropped.
        Engine.scenes[0] = Loading;
        Engine.scenes[1] = Menu;
        Engine.scenes[2] = Game;
        // The end scene is a single object whose scenemover has sceneName 1, which is the menu's
        // index above.
        Engine.scenes[3] = () => Make("credits").AddComponent<scenemover>().sceneName = 1;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, params Type[] parts)
    {
        // Each type in parts is added as a component while the object is built. Passing a
        // RectTransform type replaces the plain Transform.
        var o = new GameObject(name, parts);
        // The parent is set before the local position. The parent setter keeps the world position,
        // so x and y only end up relative to the parent because they are written afterwards. In
        // the other order they would stay world coordinates.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    static Text Label(string name, string text, Transform parent = null, float alpha = 1)
    {
        // A RectTransform together with a Text, at the parent's origin.
        var label = Make(name, parent, 0, 0, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        label.text = text;
        // White, with only the alpha chosen. Btn passes 0.5 for its labels.
        label.color = new Color(1, 1, 1, alpha);
        return label;
    }

    // A button with its label, half transparent until the pointer is on it.
    static Button Btn(string name, string text, Transform parent = null)
    {
        var button = Make(name, parent, 0, 0, typeof(RectTransform), typeof(Button), typeof(onhover));
        // The label is a child named after the button plus " text", for example "playbtn text". It
        // starts at alpha 0.5, and onhover's buttonText field holds it.
        button.GetComponent<onhover>().buttonText = Label(name + " text", text, button.transform, 0.5f);
        return button.GetComponent<Button>();
    }

    static GameObject Box(string name, string tag, float x, float y, float width, float height, params Type[] parts)
    {
        // Boxes are always roots, and x and y are world coordinates. The collider is width by
        // height, centred on the object.
        var box = Make(name, null, x, y, parts);
        box.tag = tag;
        // Physics treats size as the full width and height, so two boxes overlap when their
        // centres are closer than half the sum of their sizes on both axes.
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    static void Loading()
    {
        var txt = Label("txt", "loading");
        txt.gameObject.AddComponent<loadingef>().txt = txt;
        var music = Make("music", null, 0, 0, typeof(AudioSource));
        // The mute script's dontdestroy field points at its own object.
        music.AddComponent<mute>().dontdestroy = music;
    }

    static void Menu()
    {
        var menu = Make("menu").AddComponent<mainmenu>();
        menu.playbtn = Btn("playbtn", "Play");
        menu.upgradesbtn = Btn("upgradesbtn", "Upgrades");
        menu.quitbtn = Btn("quitbtn", "Quit");
        menu.coins = Label("coins", "");
        menu.totalkills = Label("totalkills", "");
        // The panel is a parent for the best score, ownership label and two buttons. Because it is
        // made inactive below, its children are inactive in the hierarchy too, and Program.Find
        // can't reach them until the panel is shown.
        menu.upgradeui = Make("upgradeui", null, 0, 0, typeof(RectTransform));
        Transform panel = menu.upgradeui.transform;
        menu.bestscore = Label("bestscore", "", panel);
        menu.isowned = Label("isowned", "", panel);
        menu.upgraderel = Btn("upgraderel", "Fast reload: 100 coins", panel);
        menu.quitupgradesui = Btn("quitupgradesui", "Close", panel);
        // This runs after the children are built, so the panel's scripts are not woken when the
        // scene loads.
        menu.upgradeui.SetActive(false);
        Label("title", "Zombies").gameObject.AddComponent<rotating>();
        Make("cube").AddComponent<cuberotator>();
    }

    static void Game()
    {
        var view = Make("Main Camera", null, 0, 0, typeof(Camera));
        view.tag = "MainCamera";
        // The camera sits at z -100, behind the 2D plane. The tests check that it keeps this z
        // while it follows the player.
        view.transform.position = new Vector3(0, 0, -100);
        var kills = Label("kills", "kills: 0");
        var pausemenu = Label("pausemenu", "Paused").gameObject;
        pausemenu.SetActive(false);
        var gameovrscreen = Make("gameovrscreen", null, 0, 0, typeof(RectTransform));
        var ui = gameovrscreen.AddComponent<ingameui>();
        ui.tryagain = Btn("tryagain", "Try again", gameovrscreen.transform);
        ui.backtomenu = Btn("backtomenu", "Back to menu", gameovrscreen.transform);
        // The game-over screen and its ingameui wait inactive. Load only wakes active objects, so
        // ingameui gets Awake when the screen is activated.
        gameovrscreen.SetActive(false);

        // Engine.Prefab takes the bullet and its children out of Engine.objects, so the template
        // never moves, collides or shows. Only the copies made through Instantiate join the scene.
        var shot = Engine.Prefab(Box("bullet", "bullet", 0, 0, 0.2f, 0.2f, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(bullet)));
        var player = Box("player", "Player", 0, 0, 1, 1, typeof(Rigidbody2D));
        // The gun is a child of the player, just off the player's centre. It moves with the player
        // and turns on its own rotation.
        var gun = Make("gun", player.transform, 0.0132f, -0.0107f, typeof(SpriteRenderer), typeof(AudioSource), typeof(Animator), typeof(gunrot));
        var aim = gun.AddComponent<Gun>();
        aim.bulletPrefab = shot;
        // The spawn point is 1 unit along the gun's x axis, so it swings with the gun as the gun
        // turns.
        aim.bulletSpawnPoint = Make("bulletSpawnPoint", gun.transform, 1, 0).transform;
        aim.anim = gun.GetComponent<Animator>();
        var walk = player.AddComponent<movement>();
        walk.pausemenu = pausemenu;
        walk.gameovrscreen = gameovrscreen;
        walk.gun = gun;

        var zombie = Engine.Prefab(Box("zombie", "enemy", 0, 0, 1, 1, typeof(Rigidbody2D), typeof(SpriteRenderer)));
        // This reference points outside the prefab. Instantiate leaves such fields as they are, so
        // every zombie copy chases this same scene player.
        zombie.AddComponent<enemy>().player = player.transform;
        // A 4 by 1 box at (0, 5) with no body. Physics only tests pairs where one box has a body,
        // so it only ever meets moving objects.
        var door = Box("spawner", "Untagged", 0, 5, 4, 1).AddComponent<spawner>();
        door.zombiePrefab = zombie;
        door.killCountText = kills;
        door.spawnLocations = new List<Transform>();
        // One spawn point on the left at x -15, and three on the right at x 15, at heights -5, 0
        // and 5.
        foreach (var (x, y) in new[] { (-15f, 0f), (15f, -5f), (15f, 0f), (15f, 5f) })
            door.spawnLocations.Add(Make("spawn point", null, x, y).transform);
        // Two 1 by 25 walls at x ±25 and two 51 by 1 walls at y ±12, which close a rectangle
        // around the origin.
        foreach (var (x, y, width, height) in new[] { (-25f, 0f, 1f, 25f), (25f, 0f, 1f, 25f), (0f, 12f, 51f, 1f), (0f, -12f, 51f, 1f) })
            Box("wall", "wall", x, y, width, height);
        // A crate with a body, 4 units below the player's start. The player reaches it by walking
        // down.
        Box("crate", "Untagged", 0, -4, 1, 1, typeof(Rigidbody2D), typeof(obj));
    }
}
