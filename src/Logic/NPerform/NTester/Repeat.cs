/*
 * Sends a tester packet whose body is a single string. The type passed to either constructor
 * appears only in Description; Execute writes just data, which is empty when the one-argument
 * constructor is used.
 */
using System;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NTester
{
    public class Repeat : ICommand
    {
        public enum Type { MonitorStart } 

        Type type ;
        string data ;

        public Repeat( Type type , string data )
        {
            this.type = type ;
            this.data = data ;
            
        }

        public Repeat( Type type )
        {
            this.type = type ;
            this.data = string.Empty ;
            
        }


        public string Description
        {
            get
            {
                return string.Format( "Develop.Repeat : {0}" , type ) ;
            }
        }

        public void Execute()
        {
            // Uses the current global channel, so a connection must be open.
            Writer writer = new Writer( 268632065u );
            writer.Write( data ) ;
            Static.Entity.Channel.Post(writer);
        }
    }
}
