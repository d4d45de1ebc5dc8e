/*
 * Plain data holder for a binder template: a Guid key, client id, name, description and raw bytes.
 */
using System;

namespace FenteDor.Taxes
{
    public class BinderTemplateData
    {
        public Guid Id { get; set; }
        public int ClientId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public byte[] Data { get; set; }
    }
}
