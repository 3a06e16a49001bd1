// Stand-in for the MsgPack plug-in's ObjectPacker: hands on to the MessagePack package, contractless.
using System;
using MessagePack;
using MessagePack.Resolvers;

namespace MsgPack {

	public class ObjectPacker {
		public byte[] Pack (object value) {
			return MessagePackSerializer.Serialize (value.GetType (), value, ContractlessStandardResolver.Options);
		}

		public object Unpack (Type type, byte[] bytes) {
			return MessagePackSerializer.Deserialize (type, bytes, ContractlessStandardResolver.Options);
		}
	}
}
