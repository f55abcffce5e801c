using UnityEngine;

/// <summary>
/// The component of the snapshot prefab. Its buttons send their clicks here, and they are passed
/// on to ButtonClickTarget (the scene), whose OnSnapshotButtonClick reads UIButton.current.
/// </summary>
public class Snapshot : MonoBehaviour
{
    public GameObject ButtonClickTarget;

    public void OnButtonClick()
    {
        if (ButtonClickTarget != null)
            ButtonClickTarget.SendMessage("OnSnapshotButtonClick", SendMessageOptions.DontRequireReceiver);
    }
}
