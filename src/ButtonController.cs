using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Move button: NGUI's OnPress message fires onDown and onUp; onPressed fires every frame it is held.
/// </summary>
public class ButtonController : MonoBehaviour
{
	public UnityEvent onDown = new UnityEvent();
	public UnityEvent onUp = new UnityEvent();
	public UnityEvent onPressed = new UnityEvent();
	bool isPressed = false;
	
	void OnPress(bool isDown)
	{
		isPressed = isDown;
		if(isDown){
			onDown.Invoke();
		}
		else{
			onUp.Invoke();
		}
	}
	
	void Update()
	{
		if(isPressed){
			onPressed.Invoke();
		}
	}
}
