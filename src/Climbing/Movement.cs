using UnityEngine;

namespace Climbing
{
	
	/*
	 * Class for tracking a movement from one position to another.
	 */
	public class Movement
	{
		/// <summary>
		/// Shared across all instances and never reset, so index is unique per created movement,
		/// not per queue.
		/// </summary>
		private static int count = 0;

		public int index;
		public Vector3 fromPosition;
		public Vector3 toPosition;
		public float time;
		public float fromInverseKinematicsweight;
		public float toInverseKinematicsweight;
		public float inverseKinematicsweightTime;

		/// <summary>
		/// Defines a movement.
		/// </summary>
		/// <param name="_time">In seconds.</param>
		public Movement(Vector3 _fromPosition, Vector3 _toPosition, float _time)
		{
			fromPosition = _fromPosition;
			toPosition = _toPosition;
			time = _time;
			index = count++;
		}

		/// <summary>
		/// Defines a movement.
		/// </summary>
		/// <param name="_time">In seconds.</param>
		/// <param name="_inverseKinematicsweightTime">In seconds.</param>
		public Movement(Vector3 _fromPosition, Vector3 _toPosition, float _time,
		                float _fromInverseKinematicsweight, float _toInverseKinematicsweight, float _inverseKinematicsweightTime)
		{
			fromPosition = _fromPosition;
			toPosition = _toPosition;
			time = _time;
			fromInverseKinematicsweight = _fromInverseKinematicsweight;
			toInverseKinematicsweight = _toInverseKinematicsweight;
			inverseKinematicsweightTime = _inverseKinematicsweightTime;
			index = count++;
		}
	}
}
