/*
 * Behaves exactly like EnemyBoss9 and adds nothing of its own.
 */
using UnityEngine;

public class EnemyBoss10 : EnemyBoss9 {

}
