/*
 * Converts a create-alliance reply between protobuf wire bytes and an object holding an error, an
 * alliance, a rank id, a list of stats and a rally count. Every Deserialize entry point creates or
 * takes an instance and passes it to one of three loops. The loops differ only in where they stop:
 * at end of stream, at a length prefix read from the stream, or at a length the caller gives. Each
 * loop dispatches on the first key byte and merges into what the instance already holds, so
 * reusing an instance appends stats and merges nested messages. Serialize measures each nested
 * message in a pooled scratch stream to write its length prefix.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using pbc = global::System.Collections.Generic;
using st = global::System;

namespace Com.Elroria.Millennium.Protobuf.Alliance.General {
  #region Messages
  [global::System.Serializable]
  public class CreateAllianceResponse : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>Default constructor</summary>
    public CreateAllianceResponse() {}

    /// <summary>
    /// Parses buffer into this same object rather than a new one, so values already set are merged:
    /// StatList keeps its earlier entries and gets the decoded ones appended.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return CreateAllianceResponse.Deserialize(buffer,this);
    }
    #region Embedded Messages
    #endregion
    #region Fields
    #region Field Error

    /// <summary>
    /// Field 1, key byte 10. Stays null when the bytes carry no such field, and is then left out
    /// when serializing.
    /// </summary>
    public ErrorMessage Error;
    #endregion
    #region Field Alliance

    /// <summary>
    /// Field 2, key byte 18, a nested message written with a length prefix; null when absent.
    /// </summary>
    public Alliance Alliance;
    #endregion
    #region Field AllianceRankWodId

    /// <summary>
    /// Field 3, key byte 24, sent as a varint. Unlike the message fields it has no absent state: 0
    /// is written like any other value.
    /// </summary>
    public int AllianceRankWodId;
    #endregion

    #region Field StatList

    /// <summary>
    /// Field 4, key byte 34, repeated: one key and one length-prefixed Stat per element, in list
    /// order. The Deserialize loops create the list when it is null, so after parsing it is never
    /// null, though it may be empty.
    /// </summary>
    public System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
    #endregion
    #region Field RallyCountTargetingMembers

    /// <summary>
    /// Field 5, key byte 42, a nested message; null when absent.
    /// </summary>
    public RalliesTargetingMembers RallyCountTargetingMembers;
    #endregion
    #endregion

    #region StaticSerializerAndDeserializerMessages
      
    /// <summary>
    /// Reads to the end of the stream, so the message must be the last thing in it.
    /// </summary>
    public static CreateAllianceResponse Deserialize(st::IO.Stream stream) {
      var instance = new CreateAllianceResponse();
      CreateAllianceResponse.Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the message body and stops exactly there, so several
    /// messages can follow one another in one stream.
    /// </summary>
    public static CreateAllianceResponse DeserializeLengthDelimited(st::IO.Stream stream) {
      var instance = new CreateAllianceResponse();
      CreateAllianceResponse.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// Like the length-delimited form, but the caller supplies the byte count instead of it being
    /// read from the stream.
    /// </summary>
    public static CreateAllianceResponse DeserializeLength(st::IO.Stream stream, int length) {
      var instance = new CreateAllianceResponse();
      CreateAllianceResponse.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static CreateAllianceResponse Deserialize(byte[] buffer) {
      var instance = new CreateAllianceResponse();
      using (var ms = new st::IO.MemoryStream(buffer))
        CreateAllianceResponse.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills the given instance; see ToObject for how existing values are merged.
    /// </summary>
    public static CreateAllianceResponse Deserialize(byte[] buffer, CreateAllianceResponse instance) {
      using (var ms = new st::IO.MemoryStream(buffer))
        CreateAllianceResponse.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Unbounded loop: a -1 from ReadByte is the normal end and returns the instance. Each key byte
    /// is (field number &lt;&lt; 3) | wire type, so 10 is field 1 with wire type 2
    /// (length-delimited) and 24 is field 3 with wire type 0 (varint).
    /// </summary>
    public static CreateAllianceResponse Deserialize(st::IO.Stream stream, CreateAllianceResponse instance)
    {
      if (instance.StatList == null)
          instance.StatList = new pbc::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>()
;
      while (true)
      {
        var key = stream.ReadByte();
        switch (key)
        {
          case -1:
            return instance;
          case 10:
          {
              
            // A second field-1 entry, or a prefilled instance, merges into the existing
            // ErrorMessage rather than replacing it.
            if (instance.Error == null) {
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }

            break;
          }
          case 18:
          {
              
            if (instance.Alliance == null) {
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            }

            break;
          }
          case 24:
          {
              
            // The varint is read as 64 bits and cast down, so a negative id comes back as the same
            // int: -1 goes out as 0xFFFFFFFFFFFFFFFF in ten varint bytes and returns as -1.
            instance.AllianceRankWodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            break;
          }
          case 34:
          {
              
            // Each occurrence adds one element and nothing is cleared, so entries accumulate
            // across calls on one instance.
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            break;
          }
          case 42:
          {
              
            if (instance.RallyCountTargetingMembers == null) {
              instance.RallyCountTargetingMembers = Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
            }

            break;
          }
          default:
          {
            // Any other byte starts a key not handled here, possibly one taking more than one
            // varint byte (field numbers above 15). ReadKey finishes decoding it so that SkipKey
            // can pass over its value by wire type.
            pb::Key key2 = pb::ProtocolParser.ReadKey((byte)key, stream);
            // Field 0 is not a legal protobuf field number, so reaching it means the reader has
            // lost its place in the bytes.
            if(key2.Field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            switch(key2.Field)
            {
              default:
                pb::ProtocolParser.SkipKey(stream, key2);
              break;
            }
            break;
          }
        }
      }
    }
    public static CreateAllianceResponse DeserializeLengthDelimited(st::IO.Stream stream, CreateAllianceResponse instance)
    {
      if (instance.StatList == null)
          instance.StatList = new pbc::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>()
;
      // The limit is an absolute stream position, so the stream must report Position. Example: a
      // prefix of 5 read when Position is 20 gives limit 25.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit is the only normal exit; overshooting means a value ran
        // past the declared length.
        if(stream.Position >= limit) {
          if (stream.Position == limit)
            return instance;
            
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }

        var key = stream.ReadByte();
        switch (key)
        {
          case -1:
            // Inside a bounded message, running out of bytes before the limit is an error, unlike
            // the unbounded loop.
            throw new global::System.IO.EndOfStreamException();
          case 10:
          {
              
            if (instance.Error == null) {
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }

            break;
          }
          case 18:
          {
              
            if (instance.Alliance == null) {
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            }

            break;
          }
          case 24:
          {
              
            instance.AllianceRankWodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            break;
          }
          case 34:
          {
              
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            break;
          }
          case 42:
          {
              
            if (instance.RallyCountTargetingMembers == null) {
              instance.RallyCountTargetingMembers = Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
            }

            break;
          }
          default:
          {
            pb::Key key2 = pb::ProtocolParser.ReadKey((byte)key, stream);
            if(key2.Field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            switch(key2.Field)
            {
              default:
                pb::ProtocolParser.SkipKey(stream, key2);
              break;
            }
            break;
          }
        }
      }
    }

    public static CreateAllianceResponse DeserializeLength(st::IO.Stream stream, int length, CreateAllianceResponse instance)
    {
      if (instance.StatList == null)
          instance.StatList = new pbc::List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>()
;
      // Same bound check as the length-delimited form, with the length taken from the argument; a
      // length of 0 returns at once.
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit) {
          if (stream.Position == limit)
            return instance;
            
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }

        var key = stream.ReadByte();
        switch (key)
        {
          case -1:
            throw new global::System.IO.EndOfStreamException();
          case 10:
          {
              
            if (instance.Error == null) {
              instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
            }

            break;
          }
          case 18:
          {
              
            if (instance.Alliance == null) {
              instance.Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Alliance.Alliance.DeserializeLengthDelimited(stream, instance.Alliance);
            }

            break;
          }
          case 24:
          {
              
            instance.AllianceRankWodId = (int)pb::ProtocolParser.ReadUInt64(stream);
            break;
          }
          case 34:
          {
              
            instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
            break;
          }
          case 42:
          {
              
            if (instance.RallyCountTargetingMembers == null) {
              instance.RallyCountTargetingMembers = Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream);
            } else {
              Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.DeserializeLengthDelimited(stream, instance.RallyCountTargetingMembers);
            }

            break;
          }
          default:
          {
            pb::Key key2 = pb::ProtocolParser.ReadKey((byte)key, stream);
            if(key2.Field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            switch(key2.Field)
            {
              default:
                pb::ProtocolParser.SkipKey(stream, key2);
              break;
            }
            break;
          }
        }
      }
    }
    public byte[] ToBytes() { return CreateAllianceResponse.SerializeToBytes(this); }
      
    public static void Serialize(st::IO.Stream stream, CreateAllianceResponse instance)
    {
      // Borrows a scratch stream from the parser's shared pool; it goes back to the pool at the
      // end of this method.
      var msField = pb::ProtocolParser.Stack.Pop();
      #region Field Error
      if (instance.Error != null)
      {
        stream.WriteByte(10);
        // The scratch stream is reset before each nested message, because its length becomes the
        // prefix written next and must cover only this message's bytes.
        msField.SetLength(0);
        Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
        var length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      #endregion
      #region Field Alliance
      if (instance.Alliance != null)
      {
        stream.WriteByte(18);
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.Alliance.Alliance.Serialize(msField, instance.Alliance);
        var length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      #endregion
      #region Field AllianceRankWodId
      // Written even when 0, so a response with everything else empty still serializes to the two
      // bytes 24, 0.
      stream.WriteByte(24);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceRankWodId);
      #endregion
      #region Field Stat
      // A null list writes nothing, the same as an empty one.
      if (instance.StatList != null)      {
        foreach (var i in instance.StatList)
        {
              
          stream.WriteByte(34);
          msField.SetLength(0);
          global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
          var length = (uint)msField.Length;
          pb::ProtocolParser.WriteUInt32(stream, length);
          msField.WriteTo(stream);
        }
      }
      #endregion
      #region Field RallyCountTargetingMembers
      if (instance.RallyCountTargetingMembers != null)
      {
        stream.WriteByte(42);
        msField.SetLength(0);
        global::Com.Elroria.Millennium.Protobuf.Alliance.General.RalliesTargetingMembers.Serialize(msField, instance.RallyCountTargetingMembers);
        var length = (uint)msField.Length;
        pb::ProtocolParser.WriteUInt32(stream, length);
        msField.WriteTo(stream);
      }
      #endregion
      pb::ProtocolParser.Stack.Push(msField);
    }
      



    public static byte[] SerializeToBytes(CreateAllianceResponse instance)
    {
      using (var ms = new st::IO.MemoryStream())
      {
        CreateAllianceResponse.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(st::IO.Stream stream, CreateAllianceResponse instance)
    {
      // The whole message is serialized first because its byte count must be written ahead of it;
      // for the empty response above this writes 2, 24, 0.
      byte[] buffer = CreateAllianceResponse.SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion

  }
  #endregion
}

#endregion
#pragma warning restore 1591, 0612, 3021
