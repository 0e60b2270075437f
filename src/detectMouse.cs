using UnityEngine;

// Token: 0x0200068F RID: 1679
public class detectMouse : MonoBehaviour
{
	// Token: 0x0600368E RID: 13966 RVA: 0x0016DC54 File Offset: 0x0016BE54
	private void OnTriggerEnter2D(Collider2D other)
	{
		// Any 2D trigger sets this, regardless of which collider entered.
		this.mouseIn = true;
	}

	// Token: 0x0600368F RID: 13967 RVA: 0x0016DC5D File Offset: 0x0016BE5D
	private void OnTriggerExit2D(Collider2D other)
	{
		// With overlapping colliders, the first exit clears the flag.
		this.mouseIn = false;
	}

	// Token: 0x04002C86 RID: 11398
	public bool mouseIn;
}
