/*
 * A repeating timer stepped in FixedUpdate. After StartKeepingTime it raises dTimeEvent every
 * fInterval seconds. When fDuration is positive, it pauses interval counting for fDuration seconds
 * and then raises dTimeEventEnd. StopKeepingTime halts it and raises dStopAttacking, and each
 * delegate is optional.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	public delegate void DStartKeepingTime();
	public DStartKeepingTime dStartKeepingTime;
	public delegate void DTimeEvent();
	public DTimeEvent dTimeEvent;
	public delegate void DTimeEventEnd();
	public DTimeEventEnd dTimeEventEnd;
	public delegate void DStopAttacking();
	public DStopAttacking dStopAttacking;

	public string sName;
	public float fTimer;
	public float fInterval;
	public float fDuration;
	public bool bKeepTime;
	public bool bWaitForTimeEventToEnd;

	public void StartKeepingTime() {
		bKeepTime = true;
		fTimer = 0;
		if (dStartKeepingTime != null) {
			dStartKeepingTime();
		}
	}

	private void FixedUpdate() {
		if (bKeepTime) {
			if (!bWaitForTimeEventToEnd) {
				fTimer += Time.deltaTime;

				if (fTimer >= fInterval) {
					// With fDuration 0 there is no wait phase and events fire every fInterval.
					// With interval 2 and duration 1, events fire near 2 s and 5 s, with ends near
					// 3 s and 6 s.
					if (fDuration > 0) {
						bWaitForTimeEventToEnd = true;
					}
					fTimer = 0;
					if (dTimeEvent != null) {
						dTimeEvent();
					}
					
				}

			}

			if (bWaitForTimeEventToEnd) {
				fTimer += Time.deltaTime;

				if (fTimer >= fDuration) {

					bWaitForTimeEventToEnd = false;

					fTimer = 0;
					if (dTimeEventEnd != null) {
						dTimeEventEnd();
					}
				}
			}
		}
	}

	public void StopKeepingTime() {
		bKeepTime = false;
		fTimer = 0;
		if (dStopAttacking != null) {
			dStopAttacking();
		}
	}
}
