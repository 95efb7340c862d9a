/*
 * A dialog that adds no content and only runs the base load.
 */
using System.Collections;
using UnityEngine;

public class OpenNationDialogController : DialogController
{
    public override IEnumerator DidLoad(object options)
    {
        return base.DidLoad(options);
    }
}
