using CharacterAIBehaviour.Neutral;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// An AI state run on each FixedUpdate of its AICharacter.
	/// </summary>
	public abstract class AIBehaviour : NeutralAIBehaviour
	{
		protected AICharacter _characterAI;

		public AIBehaviour(AICharacter character) : base(character)
		{
			_characterAI = character;
		}
	}
}
