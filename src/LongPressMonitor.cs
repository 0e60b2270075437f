using UnityEngine;
using UnityEngine.EventSystems;

// Token: 0x02000690 RID: 1680
public class LongPressMonitor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
	// Token: 0x06003690 RID: 13968 RVA: 0x0016DC66 File Offset: 0x0016BE66
	public void OnPointerDown(PointerEventData eventData)
	{
		// Time.fixedTime advances in physics steps, so the one-second threshold is measured in
		// fixed-step increments.
		this.startTime = Time.fixedTime;
		this.longPressDelayFlag = false;
		this.detectPointer = true;
	}

	// Token: 0x06003691 RID: 13969 RVA: 0x0016DC84 File Offset: 0x0016BE84
	public void OnPointerUp(PointerEventData eventData)
	{
	}

	// Token: 0x06003692 RID: 13970 RVA: 0x000023B2 File Offset: 0x000005B2
	private void Start()
	{
	}

	// Token: 0x06003693 RID: 13971 RVA: 0x0016DCC8 File Offset: 0x0016BEC8
	private void Update()
	{
		// This fires once per press: after more than one second of fixed time, the flag is set and
		// detection stops until the next pointer down.
		if (Time.fixedTime - this.startTime > 1f && !this.longPressDelayFlag && this.detectPointer)
		{
			this.longPressDelayFlag = true;
			this.detectPointer = false;
		}
	}

	// Token: 0x04002C87 RID: 11399
	public Raspadinha mainGame;

	// Token: 0x04002C88 RID: 11400
	private float startTime;

	// Token: 0x04002C89 RID: 11401
	private bool longPressDelayFlag;

	// Token: 0x04002C8A RID: 11402
	private bool detectPointer;
}
