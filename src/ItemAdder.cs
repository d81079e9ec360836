/*
 * A pickup that, when collected, instantiates itemPrefab and either places it beside the player as
 * a buddy or hands it to Player.AddWeapon as a weapon, then runs the base collection.
 */
using UnityEngine;

public class ItemAdder: Collectible {
    public GameObject itemPrefab;
    public ItemType itemType;
    public Vector3 localOffset;
    
    protected override void Start() {
		// A weapon pickup removes itself at Start if the player already holds three or more
		// weapons.
		if (itemType == ItemType.Weapon && Player.instance.weapons.Count >= 3) {
			Destroy (this.gameObject);
			return;
		} 

        base.Start();
    }

	public override void OnCollect() {
		if (!itemPrefab) {
			Debug.Log ("ITEM ADDER IS MISSING A PREFAB! NOW YOU FUCKED UP BRO!");
		}

		GameObject instance = Instantiate (itemPrefab) as GameObject;

		switch (itemType) {
			case ItemType.Buddy:
				instance.transform.position = Player.instance.transform.position + localOffset;
				Player.instance.PlayCollectSound();
				break;
            case ItemType.Weapon:
                Weapon weapon = instance.GetComponent<Weapon>();
                Player.instance.AddWeapon(weapon, localOffset);
                break;
		}

		base.OnCollect ();
	}
}
