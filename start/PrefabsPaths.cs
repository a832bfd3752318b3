// The start's stand-in for the main scene's enemy paths and screen boundaries. Paths enter at the
// top (y 30, above the screen) and leave at the bottom (y -27), except the boss loops.
using UnityEngine;

static partial class Scene
{
	static void Path (GameObject root, string name, float dx, params float[] xy)
	{
		Vector3[] points = new Vector3[xy.Length / 2];
		for (int i = 0; i < points.Length; i++) points[i] = new Vector3(xy[i * 2] + dx, xy[i * 2 + 1], 0f);
		Add<LeanTweenPath>(Obj(name, root)).vec3 = points;
	}

	// Down to a circle of radius 5 around (cx, cy), once round it (turn 1 or -1), and down and out.
	static void Circle (GameObject root, string name, float cx, float cy, float turn)
	{
		float[] xy = new float[24];
		xy[0] = cx;
		xy[1] = 30f;
		for (int i = 0; i <= 8; i++) {
			float angle = Mathf.PI / 2f + turn * i * Mathf.PI / 4f;
			xy[2 + i * 2] = cx + 5f * Mathf.Cos(angle);
			xy[3 + i * 2] = cy + 5f * Mathf.Sin(angle);
		}
		xy[20] = cx;
		xy[21] = cy - 12f;
		xy[22] = cx;
		xy[23] = -27f;
		Path(root, name, 0f, xy);
	}

	static GameObject BuildPaths ()
	{
		GameObject root = Hidden(Obj("[LeanTween Paths]"));
		for (int i = 1; i <= 11; i++) Path(root, "MoveForward " + i, -12f + 2f * i, 0f, 30f, 0f, -27f);
		for (int i = 0; i < 4; i++) {
			float side = i % 2 == 0 ? -1f : 1f;
			Circle(root, "Circular " + (i + 1), side * 4f, i < 2 ? 6f : 0f, -side);
			Path(root, "Strafing " + (i + 1), 0f, side * 9f, 30f, side * 9f, i < 2 ? 12f : 6f, -side * 9f, i < 2 ? 12f : 6f, -side * 9f, -27f);
			Path(root, "FwdRetreat " + (i + 1), 0f, side * (i < 2 ? 6f : 2f), 30f, side * (i < 2 ? 6f : 2f), 0f, side * (i < 2 ? 7f : 4f), 10f, side * 9f, -27f);
			Path(root, "Kamikaze " + (i + 1), 0f, side * (i < 2 ? 9f : 5f), 30f, side * (i < 2 ? 4f : 2f), 5f, 0f, -15f, -side * 4f, -27f);
		}
		Path(root, "Kamikaze 1 (-2)", -2f, -9f, 30f, -4f, 5f, 0f, -15f, 4f, -27f);
		Path(root, "Kamikaze 2 (+2)", 2f, 9f, 30f, 4f, 5f, 0f, -15f, -4f, -27f);
		for (int i = 0; i < 2; i++) {
			float side = i == 0 ? 1f : -1f;
			Path(root, "Snaking " + (i + 1), 0f, 0f, 30f, side * 6f, 22f, -side * 6f, 14f, side * 6f, 6f, -side * 6f, -2f, side * 6f, -10f, -side * 6f, -18f, 0f, -27f);
		}
		Path(root, "Boss 1A", 0f, 0f, 30f, 0f, 20f, 0f, 12f);
		Path(root, "Boss 1B", 0f, 0f, 12f, 6f, 10f, 0f, 8f, -6f, 10f, 0f, 12f);
		Path(root, "Boss 2A", 0f, 0f, 30f, 0f, 22f, 0f, 14f);
		Path(root, "Boss 2B", 0f, 0f, 14f, 7f, 12f, 0f, 14f, -7f, 12f, 0f, 14f);
		return root;
	}

	static void Boundary (GameObject root, string name, float x, float y, float width, float height, BoundaryScript.BoundaryType type)
	{
		GameObject boundary = Obj(name, root, x, y);
		Box(boundary, width, height);
		Add<BoundaryScript>(boundary).boundaryType = type;
	}

	// Screen edges that remove what leaves (the top one above the enemies' spawn point and the
	// stage-end autopilot's y 24), and the line near the top that arms enemies as they cross it.
	static GameObject BuildBoundaries ()
	{
		GameObject root = Obj("Boundaries");
		root.layer = 20;
		BoundaryScript.BoundaryType edge = BoundaryScript.BoundaryType.DestroyEverything;
		Boundary(root, "Boundary Top", 0f, 36f, 40f, 2f, edge);
		Boundary(root, "Boundary Bottom", 0f, -31f, 40f, 2f, edge);
		Boundary(root, "Boundary Left", -16f, 0f, 2f, 80f, edge);
		Boundary(root, "Boundary Right", 16f, 0f, 2f, 80f, edge);
		Boundary(root, "Enemy Crossing Line", 0f, 19f, 40f, 0.5f, BoundaryScript.BoundaryType.EnemyCrossingLine);
		return root;
	}
}
