/*
 * Hands the compiled Facebook loader an IOSFacebook component, adding one when none exists.
 */
using UnityEngine;

namespace Facebook {
	public class IOSFacebookLoader : FB.CompiledFacebookLoader {
	    protected override IFacebook fb {
	        get {
	            return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
	        }
	    }
	}
}
