/*
 * Behaves exactly like EnemyBoss9 and adds nothing of its own.
 */
using UnityEngine;

public class EnemyBoss12 : EnemyBoss9 {

}
