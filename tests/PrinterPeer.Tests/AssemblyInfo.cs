using Xunit;

// The tests share the output folder's PrinterPeer.config, PrinterPeer.mdb and witness file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
