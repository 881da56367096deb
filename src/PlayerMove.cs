/*
 * Lets the player drag this object sideways and fires shots while it is held. A press records the
 * grab offset and calls Atack. Atack spawns a Shoot clone that tweens upward; when the tween
 * completes, the clone is destroyed and Atack runs again. Shots repeat this way until release
 * clears Nodrag_flg. Update keeps x within ±130.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject ShootObj;
	public GameObject[] AtackObj;
	/// <summary>
	/// Cycles 1 to 4 and picks the AtackObj slot, so AtackObj needs at least four entries.
	/// </summary>
	public int AtackCnt;

	private bool Nodrag_flg;

	bool AtackFlg;

	public GameObject GameBgObj;

	void Update () {

			// An x outside the range snaps to -129 or 129, one unit inside the limit.
			if(this.transform.localPosition.x < -130){
					this.transform.localPosition = new Vector3(-129, this.transform.localPosition.y, this.transform.localPosition.z);
			}

			if(this.transform.localPosition.x > 130){
					this.transform.localPosition = new Vector3(129, this.transform.localPosition.y, this.transform.localPosition.z);
			}
	}

	void OnMouseDown() {
			Nodrag_flg = true;

			if(Nodrag_flg){
            	screenPoint = Camera.main.WorldToScreenPoint(transform.position);

				// Both points use the press's own y and depth, so mouse y is ignored and dragging
				// stays horizontal; the offset keeps the point where the object was grabbed.
				offset = transform.position - Camera.main.ScreenToWorldPoint( 
                	new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z));

					// AtackFlg stays set while a shot is flying, so a new press during a flight
					// doesn't start a second chain.
					if(!AtackFlg){
						Atack();
					}
			}

    }

    void OnMouseDrag() {

			if(Nodrag_flg){
            	Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z);

            	Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            		transform.position = curPosition;
			}

    }

    void OnMouseUp() {
        	Nodrag_flg = false;
    } 

	void NoDrag(){
			Nodrag_flg = false;
	}

	void Atack(){
			if(Nodrag_flg){

					AudioController.Play("st19_攻撃");

					AtackFlg = true;
					AtackCnt++;
					// Reaching 5 wraps to 1, so the count goes 1, 2, 3, 4, 1 and so on.
					if(AtackCnt == 5){
							AtackCnt = 1;
                    }

					AtackObj[AtackCnt - 1] = (GameObject)Instantiate(ShootObj);
					AtackObj[AtackCnt - 1].transform.parent = GameBgObj.transform;
					AtackObj[AtackCnt - 1].transform.localPosition = new Vector3(this.transform.localPosition.x, -85, -3);
					AtackObj[AtackCnt - 1].transform.name = "Shoot";

					// The shot flies from y = -85 to 85 in 0.4 s. On completion it is destroyed,
					// AtackFlg clears and Atack is called, which fires again only while Nodrag_flg
					// is still set.
					Go.to(AtackObj[AtackCnt - 1].transform, 0.4f, new GoTweenConfig()
                                      .localPosition(new Vector3 ( AtackObj[AtackCnt - 1].transform.localPosition.x, 85, -3), false)
                                      .onComplete(c =>{

								Destroy(AtackObj[AtackCnt - 1]);
								AtackFlg = false;
								Atack();
                         })
                    );
			}

	}
}
