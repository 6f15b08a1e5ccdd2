-- Stand-in for a run file (.gep, SQLite) of the modelling program that calls the exporter:
-- a logic synthesis run, out = (a AND b) OR c, with a training and a testing set.
CREATE TABLE RunParameters(element TEXT, longtextvalue TEXT, intvalue INTEGER);
INSERT INTO RunParameters VALUES
  ('RunName', 'Stub logic synthesis run', NULL),
  ('Comments', 'A small run made from the stubs.', NULL),
  ('ProblemCategory', NULL, 3);
CREATE TABLE DataSetColumn(Id INTEGER, OriginalLabel TEXT);
INSERT INTO DataSetColumn VALUES (0, 'a'), (1, 'b'), (2, 'c'), (3, 'out');
CREATE TABLE OriginalData(row INTEGER, d0 INTEGER, d1 INTEGER, d2 INTEGER, d3 INTEGER);
INSERT INTO OriginalData VALUES
  (1, 0, 0, 0, 0), (2, 0, 0, 1, 1), (3, 0, 1, 0, 0), (4, 0, 1, 1, 1),
  (5, 1, 0, 0, 0), (6, 1, 0, 1, 1), (7, 1, 1, 0, 1), (8, 1, 1, 1, 1);
CREATE TABLE TrainingSet(row INTEGER);
INSERT INTO TrainingSet VALUES (1), (2), (3), (4), (5);
CREATE TABLE TestingSet(row INTEGER);
INSERT INTO TestingSet VALUES (6), (7), (8);
