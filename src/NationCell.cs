/*
 * Holds the UI parts of one row in the nations table, including its accessory badge.
 */
using UnityEngine;
using UnityEngine.UI;
using Prinovio;

public class NationCell : TableViewCell
{
    public Text Statistics;
    public Text Caption;
    public Image Avatar;
    public GameObject Describe;
    public GameObject Stampsoon;
    public NationAccessory Accessory;
}
