using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// State machine over child State components. Only the current state is updated each frame.
/// </summary>
public class Context : MonoBehaviour
{
    /// <summary>
    /// Actual state index that is updating
    /// </summary>
    protected int stateIndex;

    /// <summary>
    /// Actual state reference
    /// </summary>
    public State state;

    /// <summary>
    /// Previus state reference
    /// </summary>
    protected State prevState;

    /// <summary>
    /// All states for flow
    /// </summary>
    List<State> states = new List<State>();

    public void Awake()
    {
        // Includes inactive children. Index follows the returned order, and id is the GameObject
        // name.
        State[] states = GetComponentsInChildren<State>(true);
        this.states.AddRange(states);
        for (int i = 0; i < this.states.Count; i++)
        {
            this.states[i].index = i;
            this.states[i].id = this.states[i].gameObject.name;
			this.states[i].context = this;
            // Every state is wired and initialized before the context's own Initialize.
            this.states[i].Initialize();
        }

        Initialize();
    }

    public virtual void Initialize()
    {
    }

    /// <summary>
    /// Add a new component by scripting
    /// </summary>
    /// <param name="type">State type</param>
    /// <returns>Index of State</returns>
    public int Add(System.Type type)
    {
        GameObject stateGO      = new GameObject(type.Name);
        State state             = (State)stateGO.AddComponent(type);

        stateGO.transform.parent = gameObject.transform;
        states.Add(state);
        state.index = states.Count - 1;
        // For a MonoBehaviour, ToString gives "ObjectName (TypeName)", so a state of type Foo gets
        // id "Foo (Foo)", not "Foo".
        state.id = state.ToString();
        state.context = this;

        state.Initialize();

        return state.index;
    }

    /// <summary>
    /// Gets the actual state index
    /// </summary>
    /// <returns>State index executing</returns>
    public int GetStateIndex()
    {
        if (state != null)
        {
            return state.index;
        }

        return -1;
    }

    /// <summary>
    /// Gets the state index by Id
    /// </summary>
    /// <param name="Id">id of state</param>
    /// <returns>State index</returns>
    public int GetStateIndex(string id)
    {
        for (int i = 0; i < states.Count; i++)
        {
            if (states[i].id == id)
                return states[i].index;
        }

        return -1;
    }

    /// <summary>
    /// Gets the actual state
    /// </summary>
    /// <returns>State executing</returns>
    public State GetState()
    {
        return state;
    }

    /// <summary>
    /// Gets the state by index
    /// </summary>
    /// <param name="Index">State index</param>
    /// <returns>State</returns>
    public State GetState(int index)
    {
        // There is no range check here. A bad index throws.
        return states[index];
    }

    public T GetState<T>() where T : State
    {
        System.Type type;
        System.Type stateType = typeof(T);

        for (int i = 0; i < states.Count; i++)
        {
            type = states[i].GetType();
            // When T is State itself, the first state is returned. Otherwise only an exact type
            // match counts, and subclasses of T are skipped.
            if (type != stateType && stateType != typeof(State))
                continue;

            return (T)states[i];
        }
        
        return null;
    }

    /// <summary>
    /// Gets the state
    /// </summary>
    /// <param name="name">Name of the script</param>
    /// <returns>State</returns>
    public State GetState(string name)
    {
        for (int i = 0; i < states.Count; i++)
        {
            if (states[i].GetType().Name == name)
                return states[i];
        }

        return null;
    }

    /// <summary>
    /// Virtual method for setting a new state
    /// </summary>
    /// <param name="index">new state index</param>
    public virtual void SetState(int index, params object[] parameters)
    {
        // An out-of-range index, including -1 from an unknown id, is ignored and the current state
        // stays.
        if (index < 0 || index >= states.Count)
            return;

        // The previous state is only recorded and gets no end call. Begin runs before
        // OnChangeState.
        prevState = state;
        stateIndex = index;
        state = states[index];
        state.Begin(parameters);

        OnChangeState();
    }

    /// <summary>
    /// Sets the state by id
    /// </summary>
    /// <param name="Id">State index</param>
    public virtual void SetState(string id, params object[] parameters)
    {
        int index = GetStateIndex(id);
        // An unknown id resolves to -1, which SetState(int) ignores.
        SetState(index, parameters);
    }

    /// <summary>
    /// Actualize the actual state
    /// </summary>
    public virtual void Update()
    {
        if (state != null)
        {
            state.Actualize();
        }
    }

    /// <summary>
    /// Callback when some state changes
    /// </summary>
    public virtual void OnChangeState()
    {
    }

    /// <summary>
    /// Draws the debug gizmos 
    /// </summary>
	public virtual void OnDrawGizmos()
    {
        if (state != null)
        {
            state.OnDrawGizmos();
        }
    }
}
