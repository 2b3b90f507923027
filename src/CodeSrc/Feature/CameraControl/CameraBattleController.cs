/*
 * Frames both sides of a battle. The constructor looks up each hero's GameObject by its id and
 * keeps a yaw-only copy of the camera rotation. Each Update measures how far the active players
 * and enemies spread along that rotated x axis, then sets the follow point and a distance clamped
 * to 10..15 before the base controller rotates and moves the camera. If no player or no enemy is
 * active, the whole frame is skipped, rotation included.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraBattleController : CameraTargetController
{
    /// <summary>
    /// A Quaternion that hides the base Euler rotation inside this class; UpdateRotate still reads
    /// the base field.
    /// </summary>
    Quaternion rotation;

	public CameraBattleController(Transform trans, BaseHeroInfo[] playerList, BaseHeroInfo[] enemyList, Vector3 center) : base(trans, center)
	{
		foreach( BaseHeroInfo player  in playerList)
		{
            // GameObject.Find returns null when no object has that name; Update skips such entries
            // with its null check.
            var playerTrans = GameObject.Find(player.id.ToString());
            players.Add(playerTrans);
		}

		foreach( BaseHeroInfo enemy  in enemyList)
		{
            var enemyTrans = GameObject.Find(enemy.id.ToString());
            enemies.Add(enemyTrans);
		}
        rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));
		this.center = center;
	}

    List<GameObject> players = new List<GameObject>();
    List<GameObject> enemies = new List<GameObject>();
    
    Vector3 center;

	public float farthest = 15;
	public float farSpeed = 10;

	public override void Update(int count, float deltaTime) {

        var minPX = float.MaxValue;
        var maxPX = float.MinValue;
        var minEX = float.MaxValue;
        var maxEX = float.MinValue;
        var lineOnCamera = false;

        foreach (var player in players)
        {
            if (player && player.activeInHierarchy)
            {
                var position = rotation * (player.transform.position - center);
                if (position.x < minPX) { minPX = position.x; }
                if (position.x > maxPX) { maxPX = position.x; }
                lineOnCamera = true;
            }
        }

        if (!lineOnCamera) { return; }

        lineOnCamera = false;
        foreach (var enemy in enemies)
        {
            if (enemy && enemy.activeInHierarchy)
            {
                var position = rotation * (enemy.transform.position - center);
                if (position.x < minEX) { minEX = position.x; }
                if (position.x > maxEX) { maxEX = position.x; }
                lineOnCamera = true;
            }
        }

        if (!lineOnCamera) { return; }

        // The follow point sits midway between the players' largest x and the enemies' smallest x;
        // base targetPos is used because no target transform is set.
        targetPos = new Vector3((minEX + maxPX) / 2 + center.x, center.y, center.z);
        var playerPos = new Vector3(minPX + center.x, center.y, center.z);
        var enemyPos = new Vector3(maxEX + center.x, center.y, center.z);

        var screenCenter = Camera.main.WorldToScreenPoint(targetPos);
        var screenPlayer = Camera.main.WorldToScreenPoint(playerPos);
        var screenEnemy = Camera.main.WorldToScreenPoint(enemyPos);
        var enemyOffset = Mathf.Abs((screenEnemy - screenCenter).x);
        var playerOffset = Mathf.Abs((screenPlayer - screenCenter).x);

        var offsetMax = Mathf.Max(enemyOffset, playerOffset) ;
        var offsetTotal = offsetMax * 2.2f;

        // Converts the widest screen offset, widened by the 2.2 factor, into a distance: e.g. 300
        // px gives 660, and at depth 12 on a 1320 px screen 660 * 12 / 1320 = 6, which the clamp
        // raises to 10.
        var distance = offsetTotal * screenPlayer.z / Screen.width;
        if (distance < 10) { distance = 10; }
        if (distance > 15) { distance = 15; }
        this.distance = distance;

        base.Update(count, deltaTime);
    }

}
