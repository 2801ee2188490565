/*
 * Serializable record of a Maven group id, artifact id and version, built from a dependency XML
 * element and printable for logs.
 */
using System;
using System.Xml.Linq;
using UnityEngine;

namespace ElroRia.Millenium.Commons {
  [Serializable]
  public class MavenArtifact {
    public string GroupId;
    public string ArtifactId;
    public string Version;

    public override string ToString() {
      return string.Format("[GroupId: {0}, ArtifactId: {1}, Version: {2}]", GroupId, ArtifactId, Version);
    }
    
    /// <summary>
    /// Each child is looked up by its name within the given namespace. If a child is missing,
    /// Element returns null and reading Value throws.
    /// </summary>
    public static MavenArtifact FromXml(XElement dependencyXml, XNamespace xmlNamespace) {
      MavenArtifact artifact = new MavenArtifact {
        GroupId = dependencyXml.Element(xmlNamespace + "groupId").Value,
        ArtifactId = dependencyXml.Element(xmlNamespace + "artifactId").Value,
        Version = dependencyXml.Element(xmlNamespace + "version").Value
      };

      return artifact;
    }
  }
}
