// Stand-in for the native share plugin, not the plugin: a device's share sheet is not here, so
// Share writes what would be shared to the log.
using UnityEngine;

public class NativeShare
{
    public void Share(string body, string imagePath, string subject)
    {
        Debug.Log("NativeShare: subject \"" + subject + "\", body \"" + body + "\", image \"" + imagePath + "\"");
    }
}
