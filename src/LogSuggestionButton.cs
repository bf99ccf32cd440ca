/*
 * One suggestion entry in the debug console. SetMessage stores the text to insert and shows a
 * separate display label. A click either puts the stored text in the input through
 * LogController.Suggest or, on the default button, reloads the default command list.
 */
using UnityEngine;

public class LogSuggestionButton : MonoBehaviour
{
    public bool isDefault = false;
    public UILabel label;
    string message;

    public void SetMessage(string msg, string displayMsg)
    {
        message = msg;
        label.text = displayMsg;
    }

    void OnClick()
    {
        if (!isDefault)
        {
            LogController.Suggest(message);
        }
        else
        {
            LogController.loadDefaultSuggestions();
        }
    }
}
