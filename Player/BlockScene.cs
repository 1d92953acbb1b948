// The start: the block game (MainScene, HardScene, EasyBlockScene) and its start screen, StartScene.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The block grid of one level: T (MouseHit, MouseHit_Hard or MouseHit_easy) places clones of the
    /// block prefabs by Translate from the prefabs' position, which puts the grid in front of the camera.
    /// </summary>
    static void BlockScene<T>(string hinged) where T : MonoBehaviour, new()
    {
        CameraAndManager();
        // The blocks fill their level's grid spacing, less a small gap.
        Vector3 size = typeof(T) == typeof(MouseHit_Hard) ? new Vector3(0.7f, 0.5f, 0.5f)
            : typeof(T) == typeof(MouseHit_easy) ? new Vector3(2f, 1.7f, 1f) : new Vector3(1f, 1.1f, 1f);
        GameObject marker = Obj("Gobj", new Vector3(100, 100, 100));
        Body(marker);
        // The scripts count the Cube-tagged blocks at start less the block templates that stand in
        // their scene, just out of view: MouseHit's plain one and both of MouseHit_easy's; the rest
        // are prefabs.
        GameObject cube = Block("Cube", size, false), cylinder = Block(hinged, size, true);
        if (typeof(T) == typeof(MouseHit_Hard)) Prefab(cube);
        if (typeof(T) != typeof(MouseHit_easy)) Prefab(cylinder);
        var parts = (marker, cube, cylinder, Clip("block_se"),
            Wall("wall1", new Vector3(-11, -3, 5)), Wall("wall2", new Vector3(11, -3, 5)), Wall("wall3", new Vector3(0, -9, 5)),
            Label("Text", 60, 1000).gameObject);

        GameObject game = Obj(typeof(T).Name);
        game.AddComponent<AudioSource>();
        switch (game.AddComponent<T>())
        {
            case MouseHit m:
                (m.Gobj, m.original, m.original_cyl, m.SE, m.wall1, m.wall2, m.wall3, m.text) = parts;
                m.Det = DetPrefab();
                break;
            case MouseHit_Hard h:
                (h.Gobj, h.original, h.original_cyl, h.SE, h.wall1, h.wall2, h.wall3, h.text) = parts;
                break;
            case MouseHit_easy e:
                (e.Gobj, e.original, e.original_cyl, e.SE, e.wall1, e.wall2, e.wall3, e.text) = parts;
                break;
        }
        Obj("UnderCube_move").AddComponent<UnderCube_move>();
    }

    /// <summary>A kinematic Rigidbody without gravity.</summary>
    static Rigidbody Body(GameObject g)
    {
        Rigidbody body = g.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        return body;
    }

    static GameObject Wall(string name, Vector3 position)
    {
        GameObject wall = Obj(name, position);
        Body(wall);
        return wall;
    }

    /// <summary>A block template left of the view: the scripts' offsets of x 10..28 bring the grid in.</summary>
    static GameObject Block(string name, Vector3 size, bool hinged)
    {
        GameObject block = Obj(name, new Vector3(-19, 2.6f, 5));
        block.tag = "Cube";
        block.transform.localScale = size;
        Body(block);
        block.AddComponent<BoxCollider>();
        block.AddComponent<Cubes_manager>();
        if (hinged) block.AddComponent<HingeJoint>();
        return block;
    }

    static void StartScene()
    {
        CameraAndManager();
        Obj("GameStart").AddComponent<GameStart>();
    }
}
