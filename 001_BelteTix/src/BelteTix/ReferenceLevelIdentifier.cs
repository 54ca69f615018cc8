/*
 * Holds three settable values that identify a reference level: a model identifier stored as a
 * boxed value type, an integer level number that starts at -1, and a variable flag that starts
 * false.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace BelteTix
{
	public class ReferenceLevelIdentifier
	{
		
    	#region Life Cycle

    	public  ReferenceLevelIdentifier()
	    {
            //Init Variables
            modelGUID	= new Guid();
            levelID		= -1;
            isVariable  = false;
	    }

		#endregion
		
		#region Attributes

		private System.ValueType modelGUID = new System.Guid(); 

		public System.ValueType ModelGUID
		{
			get { return this.modelGUID; }
			set { this.modelGUID = value; }
		}

		private int	levelID				= -1;

		public int LevelID
		{
			get { return this.levelID; }
			set { this.levelID = value; }
		}


		private bool isVariable = false;

		public bool IsVariable
		{
			get { return this.isVariable; }
			set { this.isVariable = value; }
		}

		#endregion
	}
}
