/*
 * A GameMenuButton subclass that adds no behaviour of its own.
 */
using UnityEngine;

public class AccomplishmentBanner : GameMenuButton {
	
}
