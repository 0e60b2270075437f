/*
 * Input field that raises OnInputSubmit when the Submit button is pressed while it was focused
 * last frame, and also from the event system's submit callback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SubmitInputField : InputField
{
    public event Action OnInputSubmit;

    private bool wasFocused;

    private void Update()
    {
        if (Input.GetButtonDown("Submit") && wasFocused)
            if (OnInputSubmit != null)
                OnInputSubmit();

        wasFocused = isFocused;
    }

    public override void OnSubmit(BaseEventData eventData)
    {
        base.OnSubmit(eventData);

        if (OnInputSubmit != null)
            OnInputSubmit();
    }
}
