/*
 * Asset of boar tuning values, created from the AI/Enemies/Boar menu; one instance can be shared
 * by reference among boars.
 */
using UnityEngine;

namespace Scripts.Enemies.Boars
{
    [CreateAssetMenu(menuName = "AI/Enemies/Boar", fileName = "BoarBehaviourData")]
    public class EnemyBoarBehaviourData : ScriptableObject
    {
        public float speed;
        public float animiationSpeed;
        public float attackRange;
        public float stoppingDistance;
    }
}
