namespace MobUI.Util.FSM
{
	public abstract class MobUIFSMState<T>
	{
		private T entity;
		private MobUIFSM<T> stateMachine;

		public T Entity {
			get { return entity;}
			set { this.entity = value;}
		}

		public MobUIFSM<T> StateMachine {
			get { return stateMachine;}
			set { this.stateMachine = value;}
		}

		public virtual void Begin ()
		{
		}

		public virtual void Update ()
		{
		}

		public virtual void End ()
		{
		}
	}
}
