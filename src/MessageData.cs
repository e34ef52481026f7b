/*
 * Asset that pairs a message type with the prefab shown for it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MessageData", menuName = "MessageData")]
public class MessageData : ScriptableObject {

    public MessageManager.MessageType type;
    public GameObject prefab;
}
