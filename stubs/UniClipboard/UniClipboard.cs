// Stand-in for the UniClipboard plugin: the clipboard is the in-memory GUIUtility.systemCopyBuffer.
using UnityEngine;

public static class UniClipboard
{
    public static string GetText()
    {
        return GUIUtility.systemCopyBuffer;
    }
}
