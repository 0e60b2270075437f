using System;
using UnityEngine;

// Token: 0x0200068E RID: 1678
public class ColliderCheck : MonoBehaviour
{
	// Token: 0x0600368B RID: 13963 RVA: 0x0016DB9A File Offset: 0x0016BD9A
	private void OnTriggerEnter2D(Collider2D other)
	{
		// Only objects whose name contains "Raspa" block drawing, and the name is stored so that
		// only its exit can unblock.
		if (other.gameObject.name.Contains("Raspa"))
		{
			this.collided = other.gameObject.name;
			this.canDraw = false;
		}
	}

	// Token: 0x0600368C RID: 13964 RVA: 0x0016DBD4 File Offset: 0x0016BDD4
	private void OnTriggerExit2D(Collider2D other)
	{
		// Before any matching enter, collided is empty and any matching exit re-enables drawing.
		// Exits of other matching objects are ignored.
		if (other.gameObject.name.Contains("Raspa") && other.gameObject && (this.collided == string.Empty || other.gameObject.name == this.collided))
		{
			this.canDraw = true;
		}
	}

	// Token: 0x04002C84 RID: 11396
	public bool canDraw = true;

	// Token: 0x04002C85 RID: 11397
	private string collided = string.Empty;
}
