namespace ElroRia.Moonshots.Shared
{
	using System.Collections.Generic;
	using UnityEngine;

	/**********************
	 ******* NODES ********
	 **********************/

	/// <summary>
	/// Contains all the behaviour tree tasks. It also handles the shared Data syncing.
	/// </summary>
	public abstract class BehaviourNode : Node
	{
		/// <summary>
		/// empty function used for initialization instead of Awake or Start
		/// called by the owner node
		/// </summary>
		public abstract override void Init();

		/// <summary>
		/// Called only once on the first tick. Useful for reseting data
		/// </summary>
		protected abstract override void OnFirstEvaluation();

		/// <summary>
		/// Called when the node has finished. Useful for reseting data.
		/// </summary>
		protected abstract override void OnTerminate();

		/// <summary>
		/// Called when the shared data is updated.
		/// </summary>
		/// <param name="key">the key that was updated</param>
		/// <param name="Data">he new value of the key</param>
		protected abstract override void OnDataUpdate(string key, object Data);

		/// <summary>
		/// Evaluates the node.
		/// </summary>
		/// <returns></returns>
		protected abstract override ReturnTypes Evaluate();
	}

	/// <summary>
	/// Definition of a node. It can be configured to be a task, a selector, a parallel or anything.
	/// </summary>
	public class Node : MonoBehaviour
	{
		bool m_isRoot; //self explinatory
		bool m_Initialized; //has it been initialized?

		ReturnTypes m_ReturnCode; //shows the last evaluation results
		public ReturnTypes LastReturnedCode { get { return m_ReturnCode; } }

		//list containing it's childs
		List<Node> m_Childs = new List<Node>();
		public List<Node> GetChilds { get { return m_Childs; } }

		//the root of we have it, original value of data
		BTSharedData m_SharedData;


		public void Awake()
		{
			RefreshChilds();
			// A node whose parent chain holds another Node is a child; only a node with none
			// becomes the root.
			Node root = transform.parent != null ? transform.parent.GetComponentInParent<Node>() : null;
			m_isRoot = root != null ? false : true; //if parent is null, then it's root

			// Only the root creates a shared store; SetSharedData then pushes it down to every
			// child already listed by RefreshChilds.
			SetSharedData(m_isRoot ? new BTSharedData() : m_SharedData);
		}

		public void Start()
		{
			// Initialisation starts from the root alone and walks down, so each node's Init runs
			// once through InitTree.
			if (m_isRoot)
				InitTree();
		}

		protected void AddChild(Node newChild)
		{
			GetChilds.Add(newChild.GetComponent<Node>());
		}

		//safer, tree state CANNOT be reinited
		public void InitTree()
		{
			// The flag makes InitTree idempotent; a second call neither re-runs Init nor reaches
			// the children.
			if (!m_Initialized)
			{
				Init();
				m_Initialized = true;
				for (int i = 0; i < GetChilds.Count; ++i)
					GetChilds[i].InitTree();
			}
		}

		//sets new Sharedata 
		protected void SetSharedData(BTSharedData newSharedData)
		{
			if (newSharedData == null)
				return;

			m_SharedData = newSharedData;

			//now we tell your shared data when it's values update, call OnDataUpdate
			m_SharedData.OnDataUpdate -= OnDataUpdate;
			m_SharedData.OnDataUpdate += OnDataUpdate;

			//set it to my child nodes
			for (int i = 0; i < GetChilds.Count; ++i)
				GetChilds[i].SetSharedData(newSharedData);
		}

		//to use it in child nodes
		public void SetSharedEntry(string key, object Data)
		{
			m_SharedData.SetSharedEntry(key, Data);
		}

		public T GetSharedData<T>(string key)
		{
			return m_SharedData.GetSharedData<T>(key);
		}

		public bool ContainsDataKey(string key)
		{
			return m_SharedData.ContainsDataKey(key);
		}


		public ReturnTypes Behave()
		{

			// No enum member is 0, so a default return code marks a node that has never been
			// evaluated.
			if (m_ReturnCode == 0) //first tick, nothing evaluated yet
				OnFirstEvaluation();

			m_ReturnCode = Evaluate();

			// OnTerminate runs after every Success or Failure, so a node re-entering afterwards
			// does not get OnFirstEvaluation again.
			if (m_ReturnCode != ReturnTypes.Running) //if someone finished (either with success or fail), clean it up a litte
				OnTerminate();

			return m_ReturnCode;
		}

		void RefreshChilds()
		{
			m_Childs.Clear();
			for (int i = 0; i < transform.childCount; ++i)
			{
				Node newNode = transform.GetChild(i).GetComponent<Node>();
				if (newNode != null)
					m_Childs.Add(newNode);
			}
		}

		//empty functions will be overwritten
		public virtual void Init() { }
		protected virtual void OnFirstEvaluation() { }
		protected virtual void OnTerminate() { }
		protected virtual void OnDataUpdate(string key, object Data) { }

		protected virtual ReturnTypes Evaluate()
		{
			return ReturnTypes.Failure;
		}


		//update gets called once per frame
		//the only node that needs to do update behevaiours is the root
		public void Update()
		{
			if (m_isRoot)
			{
				ReturnTypes returnval = Behave(); //tick tick tick

				//if it returns success or failure, the behaviour was processed to the end.
				//so it's time to reset, which is easily done for single run
				//however, continuous running (repeater) ones looks in its own way
				if (returnval != ReturnTypes.Running)
					gameObject.SetActive(false);
			}
		}
	}

	/***************************
	 ******* SHARED DATA *******
	 ***************************/

	//all nodes get a reference to this-> shared data
	//and can get/set values to it. 
	//the root node creates an empty one
	
	//objects registered to the "OnDataUpdate" will be inmediately informed when a field on data is updated
	
	//data updates are processed immediately.
	public class BTSharedData
	{
		//anytime something is updated, objects get registered (like blackboards) and will be updated
		public delegate void DelegateDataUpdate(string key, object Data);
		public DelegateDataUpdate OnDataUpdate;

		//shared data is segregated with key and _object
		//keys are defined as inlines (since theres no enums for this stuff...)
		//cast resolves object to type.
		Dictionary<string, object> m_MyData = new Dictionary<string, object>();


		public void SetSharedEntry(string key, object Data)
		{
			// The value is stored before listeners are told, so a handler reading the key sees the
			// new value.
			m_MyData[key] = Data;
			if (OnDataUpdate != null)
				OnDataUpdate(key, Data);
		}

		public T GetSharedData<T>(string key)
		{
			// Throws if the key is absent or the stored value does not cast to T; check
			// ContainsDataKey first.
			return (T)m_MyData[key];
		}

		public bool ContainsDataKey(string key)
		{
			return m_MyData.ContainsKey(key);
		}
	}


	/************************ 
	 ******* PARALLEL *******
	 ************************/

	//Similar to selector, but executes all instructions at once


	public class Parallel : Node
	{
		protected override ReturnTypes Evaluate()
		{
			// Every child is ticked each frame and their results are ignored; this node never
			// finishes by itself.
			for (int i = 0; i < GetChilds.Count; ++i)
				GetChilds[i].Behave();

			return ReturnTypes.Running;
		}
	}


	/************************ 
	 ******* SELECTOR *******
	 ************************/

	/// <summary>
	/// Old 'OR' logic. Ticks all children until one of them return and Evaluate
	/// like a 'for' loop, but goes one by one evaluatings its childs. The moment one is 
	/// true, return the value. Useful for nodes that can act in various manners, depending
	/// on the situation
	/// </summary>
	public class Selector : Node
	{
		protected override ReturnTypes Evaluate()
		{
			ReturnTypes stopThinking = ReturnTypes.Failure;

			for (int i = 0; i < GetChilds.Count; ++i)
			{
				stopThinking = GetChilds[i].Behave();
				if (stopThinking != ReturnTypes.Failure)
					return stopThinking; //one success is ok for me (or a running)
			}//for

			return stopThinking;
		}
	}

	/*********************************
	 ******* SELECTORSTATES *******
	 ********************************/

	public class SelectorStates : Node
	{
		//last index used
		int m_LastRunningNodeIndex = 0;

		protected override ReturnTypes Evaluate()
		{
			ReturnTypes stopThinking = ReturnTypes.Failure;

			for (int i = m_LastRunningNodeIndex; i < GetChilds.Count; ++i)
			{
				stopThinking = GetChilds[i].Behave();
				// A Running child is remembered so the next tick resumes from it; any other result
				// resets the start to the first child.
				m_LastRunningNodeIndex = stopThinking == ReturnTypes.Running ? i : 0;
				if (stopThinking != ReturnTypes.Failure && stopThinking != 0)
					return stopThinking; //one success is ok for me (or a running)
			}//for

			return stopThinking;
		}
	}


	/*********************** 
	 ******* SEQUENCE*******
	 ***********************/

	/// <summary>
	/// Old 'AND' Logic. Ticks all children until one of them fail and stop evaluating
	/// like a 'for' loop but stops when one of its child fails
	/// </summary>
	public class Sequence : Node
	{
		protected override ReturnTypes Evaluate()
		{
			ReturnTypes keepThinking = ReturnTypes.Success;

			for (int i = 0; i < GetChilds.Count; ++i)
			{
				keepThinking = GetChilds[i].Behave();
				if (keepThinking != ReturnTypes.Success)
					return keepThinking; //one failure or running is enough to stop (continue until all success)
			}//for

			return keepThinking;
		}
	}

	/*********************************
	 ******* SEQUENCESTATES *******
	 ********************************/

	/// <summary>
	/// This sequence stores the RUNNING marked childs so
	/// we dont have to evaluate the complete sequence/ works well with behaviors
	/// </summary>

	public class SequenceStates : Node
	{
		//last index used
		int m_LastRunningNodeIndex = 0;

		protected override ReturnTypes Evaluate()
		{

			ReturnTypes keepThinking = ReturnTypes.Success;

			for (int i = m_LastRunningNodeIndex; i < GetChilds.Count; ++i) //from "to" to end
			{
				keepThinking = GetChilds[i].Behave();
				// A Running child is resumed next tick, skipping the earlier children that already
				// succeeded; any other result restarts at child 0.
				m_LastRunningNodeIndex = keepThinking == ReturnTypes.Running ? i : 0;
				if (keepThinking != ReturnTypes.Success)
					return keepThinking; //one failure or running is enough to stop (continue until all success)
			}//for

			return keepThinking;
		}
	}

	/******************************** 
	 ******* SUCCESS DECORATORS *******
	 ********************************/

	//AfterSuccessAlwaysSuccess
	//only evaluates children node once, until it succeeds. then it always returns "OK"
	public class AfterSuccessAlwaysSuccess : Node
	{
		ReturnTypes childResult;

		protected override ReturnTypes Evaluate()
		{
			// Once the child succeeds it is never ticked again and Success is returned from the
			// cache.
			if (childResult != ReturnTypes.Success)
			{
				// Requires at least one child; GetChilds[0] throws on an empty node.
				childResult = GetChilds[0].Behave();
				return childResult;
			}

			return childResult;
		}
	}

	//Inverter
	//it does as the name implies.. .negates a child
	//a success return will return failure, a failure will return success
	public class Inverter : Node
	{
		protected override ReturnTypes Evaluate()
		{
			ReturnTypes minvalue = GetChilds[0].Behave();
			// Running passes through unchanged; only Success and Failure are swapped.
			return minvalue == ReturnTypes.Failure ? ReturnTypes.Success : minvalue == ReturnTypes.Success ? ReturnTypes.Failure : ReturnTypes.Running;
		}
	}


	/******************************** 
	 ******* FINITE DECORATORS *******
	 ********************************/


	//repeat until fail - keeps running until its child fails, then succeeds

	public class Repeat_until_Fail : Node
	{
		protected override ReturnTypes Evaluate()
		{
			if (GetChilds[0].Behave() == ReturnTypes.Failure)
				return ReturnTypes.Success;
			return ReturnTypes.Running;
		}
	}


	/********************************
	 ******* CONTINUOUS DECORATORS ******
	 ********************************/

	//REPEATER decorator node
	//it always returns "running" after ticking its child
	//used to autoexecute the tree
	public class Repeater : Node
	{
		protected override ReturnTypes Evaluate()
		{
			GetChilds[0].Behave();
			return ReturnTypes.Running;
		}
	}


	//same as repeater except it returns OK
	public class Succeeder : Node
	{
		protected override ReturnTypes Evaluate()
		{
			GetChilds[0].Behave();
			return ReturnTypes.Success; //always success
		}
	}
}
