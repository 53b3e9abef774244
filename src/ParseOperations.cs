using UnityEngine;

/// <summary>
/// Thin wrapper over Parse push channel subscription on Android; the calls are forwarded unchanged
/// with no checks.
/// </summary>
public class ParseOperations : MonoBehaviour {

	public static ParseOperations instance;

	void Awake()
	{
		if (instance)
		{
			print("Only one instance of the ParseOperations script in a scene is allowed");
			return;
		}
		
		// Cache the instance of our script
		instance = this;
	}

	/// <summary>
    /// Pushes the subscribe.
    /// </summary>
    /// <example> ParseOperations.instance.PushSubscribe("Bugs Alley"); </example>
    /// <param name="channelName">Channel name.</param>
    public void PushSubscribe(string channelName)
    {
        // Subscribes to a single channel; the name is passed unchanged, with no validation.
        ParsePushAndroid.Subscribe(channelName);
    }
	/// <summary>
	/// Pushs the subscribe.
	/// </summary>
	/// <example> ParseOperations.instance.PushSubscribe(string[] {"Bugs", "Alley"}); </example>
	/// <param name="channelNames">Channel names.</param>
	public void PushSubscribe(string[] channelNames)
	{
		// Array form subscribes to several channels in one call.
		ParsePushAndroid.Subscribe(channelNames);
	}

	/// <summary>
    /// Pushs the unsubscribe.
    /// </summary>
    /// <example> ParseOperations.instance.PushUnsubscribe("Bugs Alley"); </example>
    /// <param name="channelName">Channel name.</param>
    public void PushUnsubscribe(string channelName)
    {
        // Removes the device from a single channel.
        ParsePushAndroid.Unsubscribe(channelName);
    }
	/// <summary>
    /// Pushs the unsubscribe.
    /// </summary>
    /// <example> ParseOperations.instance.PushUnsubscribe(string[] {"Bugs", "Alley"}); </example>
    /// <param name="channelNames">Channel names.</param>
	public void PushUnsubscribe(string[] channelNames)
	{
		// Array form removes several channels in one call.
		ParsePushAndroid.Unsubscribe(channelNames);
	}
}
