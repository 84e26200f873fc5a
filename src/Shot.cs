/*
 * Moves a bullet by m_velocity every frame (per frame, not scaled by time) and destroys it once
 * shotTimer passes bulletcount seconds or it touches anything not tagged Player.
 */
using UnityEngine;

public class Shot : MonoBehaviour
{
	public Vector3 m_velocity;

	public float bulletspd; //バレットの速さ


public float bulletcount; //バレットが消える時間

public float shotTimer;

	void Update()
	{
		transform.Translate(m_velocity);    //弾の移動

		shotTimer += Time.deltaTime;//時間カウント

		if (shotTimer > bulletcount)
		{

			Destroy(gameObject);

		}

	}
	public void shotangle(float x,float y){
	 if(y>0){
		m_velocity.x=0;
		m_velocity.y=0.2f;
	}
	  if(y<0){
		m_velocity.x=0;
		m_velocity.y=-0.2f;
	}
	 // The x checks run last, so a diagonal aim fires sideways: x=1, y=1 gives (0.2, 0).
	 if(x>0){
		m_velocity.x=0.2f;
		m_velocity.y=0;
	}
	 if(x<0){
		m_velocity.x=-0.2f;
		m_velocity.y=0;
	}
	}
void OnTriggerEnter2D(Collider2D collision)
    {
if(collision.gameObject.tag!="Player"){
            Destroy(gameObject);
}
    }
}
