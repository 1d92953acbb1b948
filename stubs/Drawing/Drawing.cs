// Replacement for Drawing, the GUI line helper that GazeView and GazeView_Assessment call in
// OnGUI: each line is added to the frame's recorded GUI draws, so the Player's `show` reports it.
using UnityEngine;
using UnityEngine.StandIn;

public static class Drawing
{
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width, bool antiAlias)
    {
        Host.Draws.Add(new GuiDraw { kind = "line", text = color.ToString(), rect = new Rect(pointA.x, pointA.y, pointB.x - pointA.x, pointB.y - pointA.y) });
    }
}
