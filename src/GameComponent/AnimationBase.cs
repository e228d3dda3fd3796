using UnityEngine;

using Jalrebex.Utility;

namespace Jalrebex.GameComponent {
	/// <summary>
	/// アニメーションを扱う基底クラス
	/// </summary>
	public class AnimationBase {

		/// <summary>
		/// Animator
		/// </summary>
		protected Animator animator;

		/// <summary>
		/// Initializes a new instance of the <see cref="Jalrebex.GameComponent.AnimationBase"/> class.
		/// </summary>
		/// <param name="anim">Animator</param>
		public AnimationBase( Animator anim ) {
			this.animator = anim;
		}
	}
}
