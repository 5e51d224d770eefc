using UnityEngine;

/// <summary>
/// Context assigns index, id and context before calling Initialize. They are unset until then.
/// </summary>
public class State : MonoBehaviour
{
    /// <summary>
    /// index of state in context
    /// </summary>
    [HideInInspector]
    public int index;

    /// <summary>
    /// name of the state
    /// </summary>
    [HideInInspector]
    public string   id;

	/// <summary>
	/// Refence to it's context describer
	/// </summary>
    [HideInInspector]
    public Context  context;

    /// <summary>
    /// Initialized state initialized in awake
    /// </summary>
    public virtual void Initialize()
    {
    }

    /// <summary>
    /// Logic to begin a state
    /// </summary>
    public virtual void Begin(params object[] parameters)
    {
    }

    /// <summary>
    /// Actualize each frame while this state is executing
    /// </summary>
    public virtual void Actualize()
    {
    }

    /// <summary>
    /// Draws gizmos must be called from context
    /// </summary>
	public virtual void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Sets a new state calling it's context method
    /// </summary>
    /// <param name="index">Index of state</param>
    public void SetState(int index, params object[] parameters)
    {
        // Requires context to be set, which happens when Context registers this state.
        context.SetState(index, parameters);
    }
}
