// The player's afterimage sash: a trail drawn behind the runner from the places it just passed,
// shown while the fever's afterimage is on.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Init ties it to the player; DrawStart starts the trail, UpdateMotion (each frame of the player's
/// motion) adds the player's position and lets the older points drift back with the run, and
/// ClearFromScreen takes the trail away.
/// </summary>
public class Sash : MonoBehaviour
{
	/// <summary>
	/// How many past positions the trail keeps.
	/// </summary>
	private const int POINT_COUNT = 10;

	public LineRenderer line;

	private Player _player;
	private bool _isDrawing;
	private List<Vector3> _points = new List<Vector3>();

	public void Init(Player player_p)
	{
		_player = player_p;
		ClearFromScreen();
	}

	public void DrawStart()
	{
		_points.Clear();
		_isDrawing = true;
		if (line != null)
		{
			line.enabled = true;
		}
	}

	public void UpdateMotion()
	{
		if (_isDrawing == false || _player == null || line == null)
		{
			return;
		}

		// The field scrolls left at the run's speed, so the points the player left behind move
		// left by as much (in world units, through the scale of the player's parent).
		Transform parent = _player.transform.parent;
		float back = _player.speed * Time.smoothDeltaTime * (parent != null ? parent.lossyScale.x : 1f);
		for (int i = 0; i < _points.Count; i++)
		{
			_points[i] = new Vector3(_points[i].x - back, _points[i].y, _points[i].z);
		}
		_points.Insert(0, _player.transform.position);
		if (_points.Count > POINT_COUNT)
		{
			_points.RemoveAt(_points.Count - 1);
		}

		line.SetVertexCount(_points.Count);
		for (int i = 0; i < _points.Count; i++)
		{
			line.SetPosition(i, _points[i]);
		}
	}

	public void ClearFromScreen()
	{
		_isDrawing = false;
		_points.Clear();
		if (line != null)
		{
			line.SetVertexCount(0);
			line.enabled = false;
		}
	}
}
