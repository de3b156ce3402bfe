// The host's part beside the engine's frame: builds the scene that a script asks for, and the
// physics that meets the rocket with the tower's platforms as Unity's triggers would.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public const float FrameTime = 1f / 60;

    // ONE FRAME; THEN, WHEN THE ROCKET'S Y HAS REACHED A PLATFORM'S Y FROM BELOW, ONE CONTACT
    public static void Step(bool held)
    {
        if (SceneManager.requested is int scene)
        {
            SceneManager.requested = null;
            Scenes.Build(scene);
        }
        float from = Scenes.Players == null ? 0 : Scenes.Players.transform.position.y;
        Engine.Frame(FrameTime, held);
        if (Scenes.Players == null || !Scenes.Players.GetComponent<BoxCollider>().enabled) return;
        float to = Scenes.Players.transform.position.y;
        foreach (Transform platform in Platforms())
        {
            if (from < platform.position.y && platform.position.y <= to) Touch(Facing(platform));
        }
    }

    // THE CONTACT BOTH WAYS: TO THE ROCKET WITH THE PIECE'S COLLIDER, TO THE PIECE WITH THE ROCKET'S
    public static void Touch(Collider piece)
    {
        GameObject rocket = Scenes.Players.gameObject;
        rocket.SendMessage("OnTriggerEnter", piece);
        piece.gameObject.SendMessage("OnTriggerEnter", rocket.GetComponent<BoxCollider>());
    }

    // THE PIECE THAT FACES THE ROCKET, BY THE PLATFORM'S TURN
    public static Collider Facing(Transform platform)
    {
        Vector3 rocket = Scenes.Players.transform.position;
        return Enumerable.Range(0, platform.childCount).Select(platform.GetChild)
            .Select(piece => piece.GetComponent<Collider>()).Where(c => c != null)
            .OrderBy(c => Square(c.transform.position.x - rocket.x) + Square(c.transform.position.z - rocket.z)).First();
    }

    // THE LOWEST PLATFORM ABOVE THE ROCKET, THE NEXT ONE IT WILL MEET
    public static Transform Next()
    {
        float y = Scenes.Players.transform.position.y;
        return Platforms().Where(p => p.position.y > y).OrderBy(p => p.position.y).FirstOrDefault();
    }

    public static Transform[] Platforms() =>
        Enumerable.Range(0, Scenes.Tower.transform.childCount).Select(Scenes.Tower.transform.GetChild).ToArray();

    static float Square(float d) => d * d;
}
