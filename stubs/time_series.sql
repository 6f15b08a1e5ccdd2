-- Stand-in for a run file (.gep, SQLite) of the modelling program that calls the exporter:
-- a time series run with an embedding dimension of 3; the testing set holds the series.
CREATE TABLE RunParameters(element TEXT, longtextvalue TEXT, intvalue INTEGER);
INSERT INTO RunParameters VALUES
  ('RunName', 'Stub time series run', NULL),
  ('Comments', 'A small run made from the stubs.', NULL),
  ('ProblemCategory', NULL, 2),
  ('tsEmbeddDim', NULL, 3);
CREATE TABLE DataSetLabels(Id INTEGER, label TEXT);
INSERT INTO DataSetLabels VALUES (0, 'Level');
CREATE TABLE TrainingSet(row INTEGER, d0 REAL);
INSERT INTO TrainingSet VALUES (1, 0.5), (2, 1), (3, 2), (4, 2.5);
CREATE TABLE TestingSet(row INTEGER, d0 REAL);
INSERT INTO TestingSet VALUES
  (1, 1), (2, 1.5), (3, 2.5), (4, 3), (5, 4.5), (6, 5), (7, 6.5), (8, 7), (9, 8.5), (10, 9);
