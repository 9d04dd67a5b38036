/*
 * Carries a list of resources to hand out. Each resource pairs a URL string with a type tag, and
 * both are fixed when the resource is built; only its name can be changed afterward.
 */
using System.Collections.Generic;

namespace Sender.Contracts.Commands
{
    public class DistributeEnvelopeTransmissionCommand
    {
        public DistributeEnvelopeTransmissionCommand(List<Resource> resources)
        {
            // The caller's list is kept by reference, not copied, so later changes to it show up
            // here; a null list is accepted.
            Resources = resources;
        }

        public List<Resource> Resources { get; }
    }

    public class Resource
    {
        public Resource(string sasUrl, ResourceType resourceType)
        {
            SasUrl = sasUrl;
            Type = resourceType;
        }

        public string SasUrl { get; }
        public ResourceType Type { get; }
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public string Name { get; set; }
    }

    public enum ResourceType
    {
        Env,
        Pin,
        Oin,
        Spi,
        Ogi,
        Apt,
        Fdi,
        Foi,
        Oai,
        Attachment
    }
}
