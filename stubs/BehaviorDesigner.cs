// Plain stand-in for the Behavior Designer AI package (BehaviorDesigner.Runtime): a tree that can be
// switched on and off and keeps the variables handed to it; it runs no tasks.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class SharedVariable { }

	public class SharedGameObjectList : SharedVariable
	{
		public List<GameObject> Value = new List<GameObject>();
	}

	public class BehaviorTree : Behaviour
	{
		readonly Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();

		public void SetVariable(string name, SharedVariable item) { variables[name] = item; }

		public SharedVariable GetVariable(string name)
		{
			SharedVariable item;
			return variables.TryGetValue(name, out item) ? item : null;
		}
	}
}
